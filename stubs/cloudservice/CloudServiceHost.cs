// Stand-in for the OnlineCloudService web service (SOAP 1.1, document/literal, namespace
// http://valdalorservice.org/) that Valdalor.Library's proxy calls. The real service can't be had:
// this one answers the proxy's 17 methods from what it was sent, kept in memory, written from the
// proxy's calls. Run it with `mono CloudService.exe <port>`; it listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace CloudServiceStub
{
    public class CloudServiceHost : IDisposable
    {
        const string Ns = "http://valdalorservice.org/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, Func<XmlElement, object>> _methods;
        readonly DataTable _imcome = Table("Imcome", "fImcomeID", typeof(Guid), "fCode", typeof(string), "fTitle", typeof(string),
            "fDesc", typeof(string), "fUser", typeof(string), "fOrderID", typeof(string), "fStatus", typeof(int),
            "fAuditUser", typeof(string), "fRechargeUser", typeof(string), "fCreateTime", typeof(DateTime));
        readonly DataTable _rebate = Table("Rebate", "fRebateSetID", typeof(Guid), "fPlatformID", typeof(Guid), "fPropertyID", typeof(Guid),
            "fAreaID", typeof(Guid), "fPRebate", typeof(decimal), "fCRebate", typeof(decimal), "fEsRebate", typeof(decimal),
            "fStartTime", typeof(DateTime), "fEndTime", typeof(DateTime), "fStatus", typeof(int), "fUser", typeof(string));
        readonly DataTable _settle = Table("Settle", "fSettleID", typeof(Guid), "fTypePropertyID", typeof(Guid),
            "fBeginTime", typeof(DateTime), "fEndTime", typeof(DateTime));

        public CloudServiceHost(int port)
        {
            _methods = new Dictionary<string, Func<XmlElement, object>>
            {
                { "GetDataTableByProc", r => ProcTable(r) },
                { "GetDataSetByProc", r => InSet(ProcTable(r)) },
                { "GetCloudOrder", GetCloudOrder },
                { "GetPropertyDT", GetPropertyDT },
                { "GetCloudRebateSet", r => Select(_rebate, row => Match(row, "fPlatformID", G(r, "fPlatformID"))
                    && Match(row, "fPropertyID", G(r, "fPropertyID")) && Match(row, "fAreaID", G(r, "fAreaID"))) },
                { "GetSaveCloudRebate", GetSaveCloudRebate },
                { "GetCloudSettle", r => Select(_settle, row => (Guid)row["fTypePropertyID"] == G(r, "fTypePropertyID")
                    && (DateTime)row["fBeginTime"] <= D(r, "fEndTime") && (DateTime)row["fEndTime"] >= D(r, "fBeginTime")) },
                { "SetCloudSettleOrder", r => { Save(_settle, G(r, "fSettleID"), "fTypePropertyID", G(r, "fTypePropertyID"),
                    "fBeginTime", D(r, "fBeginTime"), "fEndTime", D(r, "fEndTime")); return null; } },
                { "DelCloudSettleOrder", r => { Find(_settle, G(r, "fSettleID")).Delete(); _settle.AcceptChanges(); return null; } },
                { "GetNewCloudImcome", r => InSet(Select(_imcome, row => (string)row["fOrderID"] == S(r, "fOrderID"), "fCreateTime DESC")) },
                { "GetCloudImcome", r => { DataRow found = Find(_imcome, G(r, "fImcomeID")); return InSet(Select(_imcome, row => row == found)); } },
                { "SaveCloudImcome", SaveCloudImcome },
                { "GetCloudImcomeIQuery", r => Select(_imcome, row => ((string)row["fCode"]).Contains(S(r, "fCode"))
                    && InRange(row, "fCreateTime", D(r, "fBeginTime"), D(r, "fEndTime"))) },
                { "DelCloudImcome", r => Change(r, row => row.Delete()) },
                { "CancelAuditCloudImcome", r => Change(r, row => { row["fStatus"] = 0; row["fAuditUser"] = DBNull.Value; }) },
                { "AuditCloudImcome", r => Change(r, row => { row["fStatus"] = I(r, "fStatus"); row["fAuditUser"] = S(r, "fUser"); }) },
                { "CloudImcomeRecharge", r => Change(r, row => row["fRechargeUser"] = S(r, "fUser")) },
            };
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            string name = "";
            object result = null;
            string fault = null;
            try
            {
                var doc = new XmlDocument();
                doc.Load(context.Request.InputStream);
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("soap", SoapNs);
                var request = (XmlElement)doc.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
                if (request == null || request.NamespaceURI != Ns || !_methods.ContainsKey(request.LocalName))
                    throw new InvalidOperationException("未知的方法：" + (request == null ? "" : request.LocalName));
                name = request.LocalName;
                lock (_methods) result = _methods[name](request);
            }
            catch (Exception ex)
            {
                fault = ex.Message;
            }

            var body = new MemoryStream();
            using (var w = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                if (fault != null)
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", fault);
                    w.WriteElementString("detail", "");
                    w.WriteEndElement();
                }
                else
                {
                    w.WriteStartElement(name + "Response", Ns);
                    if (result != null)
                    {
                        w.WriteStartElement(name + "Result", Ns);
                        var xml = result as IXmlSerializable;
                        if (xml != null) xml.WriteXml(w); else w.WriteString((string)result);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            context.Response.StatusCode = fault != null ? 500 : 200;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
            context.Response.Close();
        }

        #region 方法

        DataTable ProcTable(XmlElement r)
        {
            string proc = S(r, "ProcName");
            if (proc == "") throw new ArgumentException("存储过程名不能为空");
            var table = new DataTable(proc);
            var row = new List<object> { S(r, "fKey") };
            table.Columns.Add("fKey");
            XmlElement parms = r["ProcParm", Ns];
            if (parms != null)
                foreach (XmlElement p in parms.ChildNodes.OfType<XmlElement>())
                {
                    table.Columns.Add("Parm" + table.Columns.Count);
                    row.Add(p.InnerText);
                }
            table.Rows.Add(row.ToArray());
            table.AcceptChanges();
            return table;
        }

        // Incomes are the orders; they carry no area, so an area filter keeps them only where a rebate names that area.
        object GetCloudOrder(XmlElement r)
        {
            string area = S(r, "fAreaID"), info = S(r, "fInfo");
            int status = I(r, "fStatus");
            bool areaKnown = area == "" || _rebate.Rows.Cast<DataRow>().Any(row => string.Equals(row["fAreaID"].ToString(), area,
                StringComparison.OrdinalIgnoreCase));
            return Select(_imcome, row => areaKnown && (status < 0 || (int)row["fStatus"] == status)
                && InRange(row, "fCreateTime", D(r, "fBeginTime"), D(r, "fEndTime"))
                && new[] { "fOrderID", "fCode", "fTitle" }.Any(c => ((string)row[c]).Contains(info)));
        }

        object GetPropertyDT(XmlElement r)
        {
            var table = new DataTable("Property");
            table.Columns.Add("fPropertyID", typeof(Guid));
            table.Columns.Add("fAreaID", typeof(Guid));
            foreach (DataRow row in _rebate.Rows)
                if ((Guid)row["fPlatformID"] == G(r, "fPlatformID")
                    && !table.Rows.Cast<DataRow>().Any(p => p[0].Equals(row["fPropertyID"]) && p[1].Equals(row["fAreaID"])))
                    table.Rows.Add(row["fPropertyID"], row["fAreaID"]);
            table.AcceptChanges();
            return table;
        }

        object GetSaveCloudRebate(XmlElement r)
        {
            Save(_rebate, G(r, "fRebateSetID"), "fPlatformID", G(r, "fPlatformID"), "fPropertyID", G(r, "fPropertyID"),
                "fAreaID", G(r, "fAreaID"), "fPRebate", M(r, "fPRebate"), "fCRebate", M(r, "fCRebate"), "fEsRebate", M(r, "fEsRebate"),
                "fStartTime", D(r, "fStartTime"), "fEndTime", D(r, "fEndTime"), "fStatus", I(r, "fStatus"), "fUser", S(r, "fUser"));
            return null;
        }

        object SaveCloudImcome(XmlElement r)
        {
            Guid id = G(r, "fImcomeID");
            DataRow row = Save(_imcome, id, "fCode", S(r, "fCode"), "fTitle", S(r, "fTitle"), "fDesc", S(r, "fDesc"),
                "fUser", S(r, "fUser"), "fOrderID", S(r, "fOrderID"));
            if (row.IsNull("fCreateTime"))
            {
                row["fStatus"] = 0;
                row["fCreateTime"] = DateTime.Now;
                _imcome.AcceptChanges();
            }
            return id.ToString();
        }

        // Changes the income the request names and answers with its id; an unknown id is a fault.
        object Change(XmlElement r, Action<DataRow> change)
        {
            Guid id = G(r, "fImcomeID");
            change(Find(_imcome, id));
            _imcome.AcceptChanges();
            return id.ToString();
        }

        #endregion

        #region 数据

        static DataTable Table(string name, params object[] columns)
        {
            var table = new DataTable(name);
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            table.PrimaryKey = new[] { table.Columns[0] };
            return table;
        }

        static DataRow Find(DataTable table, Guid id)
        {
            DataRow row = table.Rows.Find(id);
            if (row == null) throw new KeyNotFoundException(string.Format("{0} 中没有 {1}", table.TableName, id));
            return row;
        }

        // Adds the row, or updates it when its key is already there.
        static DataRow Save(DataTable table, Guid id, params object[] values)
        {
            DataRow row = table.Rows.Find(id);
            if (row == null)
            {
                row = table.NewRow();
                row[0] = id;
                table.Rows.Add(row);
            }
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            table.AcceptChanges();
            return row;
        }

        static DataTable Select(DataTable table, Func<DataRow, bool> match, string sort = null)
        {
            DataTable result = table.Clone();
            IEnumerable<DataRow> rows = sort == null ? table.Rows.Cast<DataRow>() : table.Select("", sort);
            foreach (DataRow row in rows.Where(match)) result.ImportRow(row);
            result.AcceptChanges();
            return result;
        }

        static DataSet InSet(DataTable table)
        {
            var set = new DataSet(table.TableName + "Set");
            set.Tables.Add(table);
            return set;
        }

        static bool Match(DataRow row, string column, Guid value)
        {
            return value == Guid.Empty || (Guid)row[column] == value;
        }

        static bool InRange(DataRow row, string column, DateTime begin, DateTime end)
        {
            var time = (DateTime)row[column];
            return time >= begin && time <= end;
        }

        static string S(XmlElement r, string name)
        {
            XmlElement e = r[name, Ns];
            return e == null ? "" : e.InnerText;
        }

        static Guid G(XmlElement r, string name) { return new Guid(S(r, name)); }
        static int I(XmlElement r, string name) { return XmlConvert.ToInt32(S(r, name)); }
        static decimal M(XmlElement r, string name) { return XmlConvert.ToDecimal(S(r, name)); }
        static DateTime D(XmlElement r, string name) { return XmlConvert.ToDateTime(S(r, name), XmlDateTimeSerializationMode.Local); }

        #endregion
    }
}
