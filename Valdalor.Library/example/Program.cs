// Calls the OnlineCloudService proxy, sync and async, against the service its App.config names
// (the stand-in on 127.0.0.1:8732), and prints what comes back.
using System;
using System.Data;
using System.Threading;
using System.Web.Services.Protocols;
using Valdalor.Library.OnlineCloudService;

namespace CloudServiceExample
{
    static class Program
    {
        /// <summary>
        /// Prints the table name and row count, then each row's values joined by " | "; a table
        /// with no rows prints only the first line.
        /// </summary>
        static void Print(DataTable table)
        {
            Console.WriteLine("{0}: {1} row(s)", table.TableName, table.Rows.Count);
            foreach (DataRow row in table.Rows)
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
        }

        static void Main()
        {
            var service = new OnlineCloudService();
            Console.WriteLine("Service: " + service.Url);

            // The same fresh id is passed to save, audit and get, so all three calls act on one
            // record, in that order.
            Guid id = Guid.NewGuid();
            Console.WriteLine("SaveCloudImcome -> " + service.SaveCloudImcome(id, "C001", "Cloud income", "first", "admin", "ORDER-1"));
            Console.WriteLine("AuditCloudImcome -> " + service.AuditCloudImcome(id, 1, "auditor"));
            Print(service.GetCloudImcome(id).Tables[0]);
            Print(service.GetCloudImcomeIQuery("C0", DateTime.Today, DateTime.Now.AddMinutes(1)));

            // The async call returns at once; the handler prints and then sets the event, and
            // WaitOne lets Main carry on after 10000 ms whether or not the reply has come.
            var done = new ManualResetEvent(false);
            service.GetNewCloudImcomeCompleted += (s, e) => { Print(e.Result.Tables[0]); done.Set(); };
            service.GetNewCloudImcomeAsync("ORDER-1");
            done.WaitOne(10000);

            try
            {
                // A newly made id matches no saved record; only SoapException is caught, so any
                // other failure ends the program.
                service.DelCloudImcome(Guid.NewGuid());
            }
            catch (SoapException ex)
            {
                Console.WriteLine("DelCloudImcome of an unknown id -> SoapException: " + ex.Message);
            }
        }
    }
}
