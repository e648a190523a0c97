namespace Valdalor.Library.OnlineCloudService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8922")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OnlineCloudServiceSoap", Namespace="http://valdalorservice.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    public class OnlineCloudService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback GetDataTableByProcOperationCompleted;
        private System.Threading.SendOrPostCallback GetDataSetByProcOperationCompleted;
        private System.Threading.SendOrPostCallback GetCloudOrderOperationCompleted;
        private System.Threading.SendOrPostCallback GetPropertyDTOperationCompleted;
        private System.Threading.SendOrPostCallback GetCloudRebateSetOperationCompleted;
        private System.Threading.SendOrPostCallback GetSaveCloudRebateOperationCompleted;
        private System.Threading.SendOrPostCallback GetCloudSettleOperationCompleted;
        private System.Threading.SendOrPostCallback SetCloudSettleOrderOperationCompleted;
        private System.Threading.SendOrPostCallback DelCloudSettleOrderOperationCompleted;
        private System.Threading.SendOrPostCallback GetNewCloudImcomeOperationCompleted;
        private System.Threading.SendOrPostCallback GetCloudImcomeOperationCompleted;
        private System.Threading.SendOrPostCallback SaveCloudImcomeOperationCompleted;
        private System.Threading.SendOrPostCallback GetCloudImcomeIQueryOperationCompleted;
        private System.Threading.SendOrPostCallback DelCloudImcomeOperationCompleted;
        private System.Threading.SendOrPostCallback CancelAuditCloudImcomeOperationCompleted;
        private System.Threading.SendOrPostCallback AuditCloudImcomeOperationCompleted;
        private System.Threading.SendOrPostCallback CloudImcomeRechargeOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;

        public OnlineCloudService() {
            this.Url = global::Valdalor.Library.Properties.Settings.Default.Valdalor_Library_OnlineCloudService_OnlineCloudService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return ((string)(base.Url));
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event GetDataTableByProcCompletedEventHandler GetDataTableByProcCompleted;
        
        /// <remarks/>
        public event GetDataSetByProcCompletedEventHandler GetDataSetByProcCompleted;
        
        /// <remarks/>
        public event GetCloudOrderCompletedEventHandler GetCloudOrderCompleted;
        
        /// <remarks/>
        public event GetPropertyDTCompletedEventHandler GetPropertyDTCompleted;
        
        /// <remarks/>
        public event GetCloudRebateSetCompletedEventHandler GetCloudRebateSetCompleted;
        
        /// <remarks/>
        public event GetSaveCloudRebateCompletedEventHandler GetSaveCloudRebateCompleted;
        
        /// <remarks/>
        public event GetCloudSettleCompletedEventHandler GetCloudSettleCompleted;
        
        /// <remarks/>
        public event SetCloudSettleOrderCompletedEventHandler SetCloudSettleOrderCompleted;
        
        /// <remarks/>
        public event DelCloudSettleOrderCompletedEventHandler DelCloudSettleOrderCompleted;
        
        /// <remarks/>
        public event GetNewCloudImcomeCompletedEventHandler GetNewCloudImcomeCompleted;
        
        /// <remarks/>
        public event GetCloudImcomeCompletedEventHandler GetCloudImcomeCompleted;
        
        /// <remarks/>
        public event SaveCloudImcomeCompletedEventHandler SaveCloudImcomeCompleted;
        
        /// <remarks/>
        public event GetCloudImcomeIQueryCompletedEventHandler GetCloudImcomeIQueryCompleted;
        
        /// <remarks/>
        public event DelCloudImcomeCompletedEventHandler DelCloudImcomeCompleted;
        
        /// <remarks/>
        public event CancelAuditCloudImcomeCompletedEventHandler CancelAuditCloudImcomeCompleted;
        
        /// <remarks/>
        public event AuditCloudImcomeCompletedEventHandler AuditCloudImcomeCompleted;
        
        /// <remarks/>
        public event CloudImcomeRechargeCompletedEventHandler CloudImcomeRechargeCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetDataTableByProc", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetDataTableByProc(string ProcName, object[] ProcParm, string fKey) {
            object[] results = this.Invoke("GetDataTableByProc", new object[] {
                        ProcName,
                        ProcParm,
                        fKey});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void GetDataTableByProcAsync(string ProcName, object[] ProcParm, string fKey) {
            this.GetDataTableByProcAsync(ProcName, ProcParm, fKey, null);
        }
        
        /// <remarks/>
        public void GetDataTableByProcAsync(string ProcName, object[] ProcParm, string fKey, object userState) {
            if ((this.GetDataTableByProcOperationCompleted == null)) {
                this.GetDataTableByProcOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDataTableByProcOperationCompleted);
            }
            this.InvokeAsync("GetDataTableByProc", new object[] {
                        ProcName,
                        ProcParm,
                        fKey}, this.GetDataTableByProcOperationCompleted, userState);
        }
        
        private void OnGetDataTableByProcOperationCompleted(object arg) {
            if ((this.GetDataTableByProcCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDataTableByProcCompleted(this, new GetDataTableByProcCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetDataSetByProc", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDataSetByProc(string ProcName, object[] ProcParm, string fKey) {
            object[] results = this.Invoke("GetDataSetByProc", new object[] {
                        ProcName,
                        ProcParm,
                        fKey});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetDataSetByProcAsync(string ProcName, object[] ProcParm, string fKey) {
            this.GetDataSetByProcAsync(ProcName, ProcParm, fKey, null);
        }
        
        /// <remarks/>
        public void GetDataSetByProcAsync(string ProcName, object[] ProcParm, string fKey, object userState) {
            if ((this.GetDataSetByProcOperationCompleted == null)) {
                this.GetDataSetByProcOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDataSetByProcOperationCompleted);
            }
            this.InvokeAsync("GetDataSetByProc", new object[] {
                        ProcName,
                        ProcParm,
                        fKey}, this.GetDataSetByProcOperationCompleted, userState);
        }
        
        private void OnGetDataSetByProcOperationCompleted(object arg) {
            if ((this.GetDataSetByProcCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDataSetByProcCompleted(this, new GetDataSetByProcCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetCloudOrder", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetCloudOrder(string fAreaID, string fInfo, System.DateTime fBeginTime, System.DateTime fEndTime, int fStatus) {
            object[] results = this.Invoke("GetCloudOrder", new object[] {
                        fAreaID,
                        fInfo,
                        fBeginTime,
                        fEndTime,
                        fStatus});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloudOrderAsync(string fAreaID, string fInfo, System.DateTime fBeginTime, System.DateTime fEndTime, int fStatus) {
            this.GetCloudOrderAsync(fAreaID, fInfo, fBeginTime, fEndTime, fStatus, null);
        }
        
        /// <remarks/>
        public void GetCloudOrderAsync(string fAreaID, string fInfo, System.DateTime fBeginTime, System.DateTime fEndTime, int fStatus, object userState) {
            if ((this.GetCloudOrderOperationCompleted == null)) {
                this.GetCloudOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloudOrderOperationCompleted);
            }
            this.InvokeAsync("GetCloudOrder", new object[] {
                        fAreaID,
                        fInfo,
                        fBeginTime,
                        fEndTime,
                        fStatus}, this.GetCloudOrderOperationCompleted, userState);
        }
        
        private void OnGetCloudOrderOperationCompleted(object arg) {
            if ((this.GetCloudOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloudOrderCompleted(this, new GetCloudOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetPropertyDT", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetPropertyDT(System.Guid fPlatformID) {
            object[] results = this.Invoke("GetPropertyDT", new object[] {
                        fPlatformID});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void GetPropertyDTAsync(System.Guid fPlatformID) {
            this.GetPropertyDTAsync(fPlatformID, null);
        }
        
        /// <remarks/>
        public void GetPropertyDTAsync(System.Guid fPlatformID, object userState) {
            if ((this.GetPropertyDTOperationCompleted == null)) {
                this.GetPropertyDTOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPropertyDTOperationCompleted);
            }
            this.InvokeAsync("GetPropertyDT", new object[] {
                        fPlatformID}, this.GetPropertyDTOperationCompleted, userState);
        }
        
        private void OnGetPropertyDTOperationCompleted(object arg) {
            if ((this.GetPropertyDTCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPropertyDTCompleted(this, new GetPropertyDTCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetCloudRebateSet", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetCloudRebateSet(System.Guid fPlatformID, System.Guid fPropertyID, System.Guid fAreaID) {
            object[] results = this.Invoke("GetCloudRebateSet", new object[] {
                        fPlatformID,
                        fPropertyID,
                        fAreaID});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloudRebateSetAsync(System.Guid fPlatformID, System.Guid fPropertyID, System.Guid fAreaID) {
            this.GetCloudRebateSetAsync(fPlatformID, fPropertyID, fAreaID, null);
        }
        
        /// <remarks/>
        public void GetCloudRebateSetAsync(System.Guid fPlatformID, System.Guid fPropertyID, System.Guid fAreaID, object userState) {
            if ((this.GetCloudRebateSetOperationCompleted == null)) {
                this.GetCloudRebateSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloudRebateSetOperationCompleted);
            }
            this.InvokeAsync("GetCloudRebateSet", new object[] {
                        fPlatformID,
                        fPropertyID,
                        fAreaID}, this.GetCloudRebateSetOperationCompleted, userState);
        }
        
        private void OnGetCloudRebateSetOperationCompleted(object arg) {
            if ((this.GetCloudRebateSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloudRebateSetCompleted(this, new GetCloudRebateSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetSaveCloudRebate", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetSaveCloudRebate(System.Guid fRebateSetID, System.Guid fPlatformID, System.Guid fPropertyID, System.Guid fAreaID, decimal fPRebate, decimal fCRebate, decimal fEsRebate, System.DateTime fStartTime, System.DateTime fEndTime, int fStatus, string fUser) {
            this.Invoke("GetSaveCloudRebate", new object[] {
                        fRebateSetID,
                        fPlatformID,
                        fPropertyID,
                        fAreaID,
                        fPRebate,
                        fCRebate,
                        fEsRebate,
                        fStartTime,
                        fEndTime,
                        fStatus,
                        fUser});
        }
        
        /// <remarks/>
        public void GetSaveCloudRebateAsync(System.Guid fRebateSetID, System.Guid fPlatformID, System.Guid fPropertyID, System.Guid fAreaID, decimal fPRebate, decimal fCRebate, decimal fEsRebate, System.DateTime fStartTime, System.DateTime fEndTime, int fStatus, string fUser) {
            this.GetSaveCloudRebateAsync(fRebateSetID, fPlatformID, fPropertyID, fAreaID, fPRebate, fCRebate, fEsRebate, fStartTime, fEndTime, fStatus, fUser, null);
        }
        
        /// <remarks/>
        public void GetSaveCloudRebateAsync(System.Guid fRebateSetID, System.Guid fPlatformID, System.Guid fPropertyID, System.Guid fAreaID, decimal fPRebate, decimal fCRebate, decimal fEsRebate, System.DateTime fStartTime, System.DateTime fEndTime, int fStatus, string fUser, object userState) {
            if ((this.GetSaveCloudRebateOperationCompleted == null)) {
                this.GetSaveCloudRebateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSaveCloudRebateOperationCompleted);
            }
            this.InvokeAsync("GetSaveCloudRebate", new object[] {
                        fRebateSetID,
                        fPlatformID,
                        fPropertyID,
                        fAreaID,
                        fPRebate,
                        fCRebate,
                        fEsRebate,
                        fStartTime,
                        fEndTime,
                        fStatus,
                        fUser}, this.GetSaveCloudRebateOperationCompleted, userState);
        }
        
        private void OnGetSaveCloudRebateOperationCompleted(object arg) {
            if ((this.GetSaveCloudRebateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSaveCloudRebateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetCloudSettle", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetCloudSettle(System.Guid fTypePropertyID, System.DateTime fBeginTime, System.DateTime fEndTime) {
            object[] results = this.Invoke("GetCloudSettle", new object[] {
                        fTypePropertyID,
                        fBeginTime,
                        fEndTime});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloudSettleAsync(System.Guid fTypePropertyID, System.DateTime fBeginTime, System.DateTime fEndTime) {
            this.GetCloudSettleAsync(fTypePropertyID, fBeginTime, fEndTime, null);
        }
        
        /// <remarks/>
        public void GetCloudSettleAsync(System.Guid fTypePropertyID, System.DateTime fBeginTime, System.DateTime fEndTime, object userState) {
            if ((this.GetCloudSettleOperationCompleted == null)) {
                this.GetCloudSettleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloudSettleOperationCompleted);
            }
            this.InvokeAsync("GetCloudSettle", new object[] {
                        fTypePropertyID,
                        fBeginTime,
                        fEndTime}, this.GetCloudSettleOperationCompleted, userState);
        }
        
        private void OnGetCloudSettleOperationCompleted(object arg) {
            if ((this.GetCloudSettleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloudSettleCompleted(this, new GetCloudSettleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/SetCloudSettleOrder", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCloudSettleOrder(System.Guid fSettleID, System.Guid fTypePropertyID, System.DateTime fBeginTime, System.DateTime fEndTime) {
            this.Invoke("SetCloudSettleOrder", new object[] {
                        fSettleID,
                        fTypePropertyID,
                        fBeginTime,
                        fEndTime});
        }
        
        /// <remarks/>
        public void SetCloudSettleOrderAsync(System.Guid fSettleID, System.Guid fTypePropertyID, System.DateTime fBeginTime, System.DateTime fEndTime) {
            this.SetCloudSettleOrderAsync(fSettleID, fTypePropertyID, fBeginTime, fEndTime, null);
        }
        
        /// <remarks/>
        public void SetCloudSettleOrderAsync(System.Guid fSettleID, System.Guid fTypePropertyID, System.DateTime fBeginTime, System.DateTime fEndTime, object userState) {
            if ((this.SetCloudSettleOrderOperationCompleted == null)) {
                this.SetCloudSettleOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetCloudSettleOrderOperationCompleted);
            }
            this.InvokeAsync("SetCloudSettleOrder", new object[] {
                        fSettleID,
                        fTypePropertyID,
                        fBeginTime,
                        fEndTime}, this.SetCloudSettleOrderOperationCompleted, userState);
        }
        
        private void OnSetCloudSettleOrderOperationCompleted(object arg) {
            if ((this.SetCloudSettleOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetCloudSettleOrderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/DelCloudSettleOrder", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DelCloudSettleOrder(System.Guid fSettleID) {
            this.Invoke("DelCloudSettleOrder", new object[] {
                        fSettleID});
        }
        
        /// <remarks/>
        public void DelCloudSettleOrderAsync(System.Guid fSettleID) {
            this.DelCloudSettleOrderAsync(fSettleID, null);
        }
        
        /// <remarks/>
        public void DelCloudSettleOrderAsync(System.Guid fSettleID, object userState) {
            if ((this.DelCloudSettleOrderOperationCompleted == null)) {
                this.DelCloudSettleOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDelCloudSettleOrderOperationCompleted);
            }
            this.InvokeAsync("DelCloudSettleOrder", new object[] {
                        fSettleID}, this.DelCloudSettleOrderOperationCompleted, userState);
        }
        
        private void OnDelCloudSettleOrderOperationCompleted(object arg) {
            if ((this.DelCloudSettleOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DelCloudSettleOrderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetNewCloudImcome", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetNewCloudImcome(string fOrderID) {
            object[] results = this.Invoke("GetNewCloudImcome", new object[] {
                        fOrderID});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetNewCloudImcomeAsync(string fOrderID) {
            this.GetNewCloudImcomeAsync(fOrderID, null);
        }
        
        /// <remarks/>
        public void GetNewCloudImcomeAsync(string fOrderID, object userState) {
            if ((this.GetNewCloudImcomeOperationCompleted == null)) {
                this.GetNewCloudImcomeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNewCloudImcomeOperationCompleted);
            }
            this.InvokeAsync("GetNewCloudImcome", new object[] {
                        fOrderID}, this.GetNewCloudImcomeOperationCompleted, userState);
        }
        
        private void OnGetNewCloudImcomeOperationCompleted(object arg) {
            if ((this.GetNewCloudImcomeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNewCloudImcomeCompleted(this, new GetNewCloudImcomeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetCloudImcome", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCloudImcome(System.Guid fImcomeID) {
            object[] results = this.Invoke("GetCloudImcome", new object[] {
                        fImcomeID});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloudImcomeAsync(System.Guid fImcomeID) {
            this.GetCloudImcomeAsync(fImcomeID, null);
        }
        
        /// <remarks/>
        public void GetCloudImcomeAsync(System.Guid fImcomeID, object userState) {
            if ((this.GetCloudImcomeOperationCompleted == null)) {
                this.GetCloudImcomeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloudImcomeOperationCompleted);
            }
            this.InvokeAsync("GetCloudImcome", new object[] {
                        fImcomeID}, this.GetCloudImcomeOperationCompleted, userState);
        }
        
        private void OnGetCloudImcomeOperationCompleted(object arg) {
            if ((this.GetCloudImcomeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloudImcomeCompleted(this, new GetCloudImcomeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/SaveCloudImcome", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveCloudImcome(System.Guid fImcomeID, string fCode, string fTitle, string fDesc, string fUser, string fOrderID) {
            object[] results = this.Invoke("SaveCloudImcome", new object[] {
                        fImcomeID,
                        fCode,
                        fTitle,
                        fDesc,
                        fUser,
                        fOrderID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SaveCloudImcomeAsync(System.Guid fImcomeID, string fCode, string fTitle, string fDesc, string fUser, string fOrderID) {
            this.SaveCloudImcomeAsync(fImcomeID, fCode, fTitle, fDesc, fUser, fOrderID, null);
        }
        
        /// <remarks/>
        public void SaveCloudImcomeAsync(System.Guid fImcomeID, string fCode, string fTitle, string fDesc, string fUser, string fOrderID, object userState) {
            if ((this.SaveCloudImcomeOperationCompleted == null)) {
                this.SaveCloudImcomeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveCloudImcomeOperationCompleted);
            }
            this.InvokeAsync("SaveCloudImcome", new object[] {
                        fImcomeID,
                        fCode,
                        fTitle,
                        fDesc,
                        fUser,
                        fOrderID}, this.SaveCloudImcomeOperationCompleted, userState);
        }
        
        private void OnSaveCloudImcomeOperationCompleted(object arg) {
            if ((this.SaveCloudImcomeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveCloudImcomeCompleted(this, new SaveCloudImcomeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/GetCloudImcomeIQuery", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetCloudImcomeIQuery(string fCode, System.DateTime fBeginTime, System.DateTime fEndTime) {
            object[] results = this.Invoke("GetCloudImcomeIQuery", new object[] {
                        fCode,
                        fBeginTime,
                        fEndTime});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloudImcomeIQueryAsync(string fCode, System.DateTime fBeginTime, System.DateTime fEndTime) {
            this.GetCloudImcomeIQueryAsync(fCode, fBeginTime, fEndTime, null);
        }
        
        /// <remarks/>
        public void GetCloudImcomeIQueryAsync(string fCode, System.DateTime fBeginTime, System.DateTime fEndTime, object userState) {
            if ((this.GetCloudImcomeIQueryOperationCompleted == null)) {
                this.GetCloudImcomeIQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloudImcomeIQueryOperationCompleted);
            }
            this.InvokeAsync("GetCloudImcomeIQuery", new object[] {
                        fCode,
                        fBeginTime,
                        fEndTime}, this.GetCloudImcomeIQueryOperationCompleted, userState);
        }
        
        private void OnGetCloudImcomeIQueryOperationCompleted(object arg) {
            if ((this.GetCloudImcomeIQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloudImcomeIQueryCompleted(this, new GetCloudImcomeIQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/DelCloudImcome", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DelCloudImcome(System.Guid fImcomeID) {
            object[] results = this.Invoke("DelCloudImcome", new object[] {
                        fImcomeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DelCloudImcomeAsync(System.Guid fImcomeID) {
            this.DelCloudImcomeAsync(fImcomeID, null);
        }
        
        /// <remarks/>
        public void DelCloudImcomeAsync(System.Guid fImcomeID, object userState) {
            if ((this.DelCloudImcomeOperationCompleted == null)) {
                this.DelCloudImcomeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDelCloudImcomeOperationCompleted);
            }
            this.InvokeAsync("DelCloudImcome", new object[] {
                        fImcomeID}, this.DelCloudImcomeOperationCompleted, userState);
        }
        
        private void OnDelCloudImcomeOperationCompleted(object arg) {
            if ((this.DelCloudImcomeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DelCloudImcomeCompleted(this, new DelCloudImcomeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/CancelAuditCloudImcome", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CancelAuditCloudImcome(System.Guid fImcomeID) {
            object[] results = this.Invoke("CancelAuditCloudImcome", new object[] {
                        fImcomeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CancelAuditCloudImcomeAsync(System.Guid fImcomeID) {
            this.CancelAuditCloudImcomeAsync(fImcomeID, null);
        }
        
        /// <remarks/>
        public void CancelAuditCloudImcomeAsync(System.Guid fImcomeID, object userState) {
            if ((this.CancelAuditCloudImcomeOperationCompleted == null)) {
                this.CancelAuditCloudImcomeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelAuditCloudImcomeOperationCompleted);
            }
            this.InvokeAsync("CancelAuditCloudImcome", new object[] {
                        fImcomeID}, this.CancelAuditCloudImcomeOperationCompleted, userState);
        }
        
        private void OnCancelAuditCloudImcomeOperationCompleted(object arg) {
            if ((this.CancelAuditCloudImcomeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelAuditCloudImcomeCompleted(this, new CancelAuditCloudImcomeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/AuditCloudImcome", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AuditCloudImcome(System.Guid fImcomeID, int fStatus, string fUser) {
            object[] results = this.Invoke("AuditCloudImcome", new object[] {
                        fImcomeID,
                        fStatus,
                        fUser});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AuditCloudImcomeAsync(System.Guid fImcomeID, int fStatus, string fUser) {
            this.AuditCloudImcomeAsync(fImcomeID, fStatus, fUser, null);
        }
        
        /// <remarks/>
        public void AuditCloudImcomeAsync(System.Guid fImcomeID, int fStatus, string fUser, object userState) {
            if ((this.AuditCloudImcomeOperationCompleted == null)) {
                this.AuditCloudImcomeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuditCloudImcomeOperationCompleted);
            }
            this.InvokeAsync("AuditCloudImcome", new object[] {
                        fImcomeID,
                        fStatus,
                        fUser}, this.AuditCloudImcomeOperationCompleted, userState);
        }
        
        private void OnAuditCloudImcomeOperationCompleted(object arg) {
            if ((this.AuditCloudImcomeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuditCloudImcomeCompleted(this, new AuditCloudImcomeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valdalorservice.org/CloudImcomeRecharge", RequestNamespace="http://valdalorservice.org/", ResponseNamespace="http://valdalorservice.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CloudImcomeRecharge(System.Guid fImcomeID, string fUser) {
            object[] results = this.Invoke("CloudImcomeRecharge", new object[] {
                        fImcomeID,
                        fUser});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CloudImcomeRechargeAsync(System.Guid fImcomeID, string fUser) {
            this.CloudImcomeRechargeAsync(fImcomeID, fUser, null);
        }
        
        /// <remarks/>
        public void CloudImcomeRechargeAsync(System.Guid fImcomeID, string fUser, object userState) {
            if ((this.CloudImcomeRechargeOperationCompleted == null)) {
                this.CloudImcomeRechargeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloudImcomeRechargeOperationCompleted);
            }
            this.InvokeAsync("CloudImcomeRecharge", new object[] {
                        fImcomeID,
                        fUser}, this.CloudImcomeRechargeOperationCompleted, userState);
        }
        
        private void OnCloudImcomeRechargeOperationCompleted(object arg) {
            if ((this.CloudImcomeRechargeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloudImcomeRechargeCompleted(this, new CloudImcomeRechargeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
