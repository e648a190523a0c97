using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using CloudServiceStub;
using Valdalor.Library.OnlineCloudService;
using Xunit;

namespace Valdalor.Library.Tests
{
    // The stand-in listens on the port of the proxy's default setting.
    public class StandIn : IDisposable
    {
        /// <summary>
        /// Port 8731 is also the stub program's default when it starts without an argument.
        /// </summary>
        public readonly CloudServiceHost Host = new CloudServiceHost(8731);
        public void Dispose() { Host.Dispose(); }
    }

    public class OnlineCloudServiceTests : IClassFixture<StandIn>
    {
        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets its own proxy while sharing
        /// the fixture's host.
        /// </summary>
        readonly OnlineCloudService.OnlineCloudService _service = new OnlineCloudService.OnlineCloudService();

        DataRow Imcome(Guid id)
        {
            // Single throws unless exactly one row comes back for the id.
            return _service.GetCloudImcome(id).Tables[0].Rows.Cast<DataRow>().Single();
        }

        [Fact]
        public void Imcome_IsSavedAuditedRechargedAndDeleted()
        {
            Guid id = Guid.NewGuid();
            string order = "ORDER-" + id;
            Assert.Equal(id.ToString(), _service.SaveCloudImcome(id, "CODE-" + id, "标题", "说明", "admin", order));
            Assert.Equal("标题", Imcome(id)["fTitle"]);
            Assert.Equal(id, _service.GetNewCloudImcome(order).Tables[0].Rows.Cast<DataRow>().Single()["fImcomeID"]);
            // A window of one minute either side of now includes the record just saved, while a
            // window starting a minute ahead finds nothing.
            Assert.Single(_service.GetCloudImcomeIQuery("CODE-" + id, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)).Rows);
            Assert.Empty(_service.GetCloudImcomeIQuery("CODE-" + id, DateTime.Now.AddMinutes(1), DateTime.Now.AddMinutes(2)).Rows);

            _service.AuditCloudImcome(id, 1, "auditor");
            // Each Imcome call is a separate round trip to the host.
            Assert.Equal(new object[] { 1, "auditor" }, new[] { Imcome(id)["fStatus"], Imcome(id)["fAuditUser"] });
            _service.CancelAuditCloudImcome(id);
            Assert.Equal(0, Imcome(id)["fStatus"]);
            _service.CloudImcomeRecharge(id, "cashier");
            Assert.Equal("cashier", Imcome(id)["fRechargeUser"]);

            _service.DelCloudImcome(id);
            // After deletion the host answers a lookup with a SOAP fault rather than an empty set.
            Assert.Throws<SoapException>(() => _service.GetCloudImcome(id));
        }

        [Fact]
        public void CloudOrder_IsFilteredByInfoStatusAndArea()
        {
            Guid id = Guid.NewGuid(), area = Guid.NewGuid();
            _service.SaveCloudImcome(id, "C", "order title " + id, "", "admin", "O-" + id);
            DateTime begin = DateTime.Now.AddMinutes(-1), end = DateTime.Now.AddMinutes(1);

            // The test expects status -1 and 0 to match a freshly saved imcome, and 1 not to.
            Assert.Single(_service.GetCloudOrder("", id.ToString(), begin, end, -1).Rows);
            Assert.Single(_service.GetCloudOrder("", id.ToString(), begin, end, 0).Rows);
            Assert.Empty(_service.GetCloudOrder("", id.ToString(), begin, end, 1).Rows);
            // An area with no rebate yields nothing; once a rebate is saved for that area, the
            // same query finds the order.
            Assert.Empty(_service.GetCloudOrder(area.ToString(), id.ToString(), begin, end, -1).Rows);
            _service.GetSaveCloudRebate(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), area, 1, 2, 3, begin, end, 0, "admin");
            Assert.Single(_service.GetCloudOrder(area.ToString(), id.ToString(), begin, end, -1).Rows);
        }

        [Fact]
        public void Rebates_AndSettlements_AreListedForTheirOwners()
        {
            Guid platform = Guid.NewGuid(), property = Guid.NewGuid(), area = Guid.NewGuid(), rebate = Guid.NewGuid();
            DateTime start = new DateTime(2026, 1, 1), end = new DateTime(2026, 12, 31);
            _service.GetSaveCloudRebate(rebate, platform, property, area, 0.1m, 0.2m, 0.3m, start, end, 1, "admin");
            // Saving the same rebate id again updates the row instead of adding one, so the single
            // row carries 0.5.
            _service.GetSaveCloudRebate(rebate, platform, property, area, 0.5m, 0.2m, 0.3m, start, end, 1, "admin");

            DataRow row = _service.GetCloudRebateSet(platform, property, area).Rows.Cast<DataRow>().Single();
            Assert.Equal(0.5m, row["fPRebate"]);
            Assert.Empty(_service.GetCloudRebateSet(platform, Guid.NewGuid(), area).Rows);
            // The one row for the platform holds exactly the property and area ids.
            Assert.Equal(new object[] { property, area }, _service.GetPropertyDT(platform).Rows.Cast<DataRow>().Single().ItemArray);

            Guid settle = Guid.NewGuid();
            _service.SetCloudSettleOrder(settle, property, start, end);
            // The settlement runs through December 31. A window starting the day before overlaps
            // it, and one starting the day after does not.
            Assert.Single(_service.GetCloudSettle(property, end.AddDays(-1), end.AddDays(10)).Rows);
            Assert.Empty(_service.GetCloudSettle(property, end.AddDays(1), end.AddDays(10)).Rows);
            _service.DelCloudSettleOrder(settle);
            Assert.Empty(_service.GetCloudSettle(property, start, end).Rows);
            // Deleting a settlement that no longer exists is expected to fault.
            Assert.Throws<SoapException>(() => _service.DelCloudSettleOrder(settle));
        }

        [Fact]
        public void ByProc_AnswersWithATableOfTheProcedureAndItsParameters()
        {
            DataTable table = _service.GetDataTableByProc("P_Report", new object[] { "a", 5 }, "key");
            Assert.Equal("P_Report", table.TableName);
            // The host echoes the call. The table takes the procedure name, and its one row holds
            // the key, then each parameter as text, so 5 comes back as "5".
            Assert.Equal(new object[] { "key", "a", "5" }, table.Rows[0].ItemArray);
            Assert.Equal("P_Report", _service.GetDataSetByProc("P_Report", new object[0], "k").Tables[0].TableName);
        }

        [Fact]
        public void Async_RaisesCompletedWithTheResultOrTheFault()
        {
            Guid id = Guid.NewGuid();
            _service.SaveCloudImcome(id, "A", "async", "", "admin", "O");
            var done = new AutoResetEvent(false);
            GetCloudImcomeCompletedEventArgs result = null;
            // The one handler serves both calls below. The AutoResetEvent resets after each wait,
            // so the second WaitOne needs a new completion.
            _service.GetCloudImcomeCompleted += (s, e) => { result = e; done.Set(); };

            _service.GetCloudImcomeAsync(id);
            Assert.True(done.WaitOne(10000));
            Assert.Equal("async", result.Result.Tables[0].Rows[0]["fTitle"]);

            _service.GetCloudImcomeAsync(Guid.NewGuid());
            Assert.True(done.WaitOne(10000));
            Assert.IsType<SoapException>(result.Error);
            // With Error set, reading Result throws a TargetInvocationException that wraps it, as
            // AsyncCompletedEventArgs does.
            Assert.Throws<System.Reflection.TargetInvocationException>(() => result.Result);
        }
    }
}
