#pragma warning disable 1591

namespace CMS.TranslationServices.TranslationsComUserProfileService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class UserProfile : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<int> availableTasksField;
        
        private string organizationNameField;
        
        private Role[] systemRolesField;
        
        private Task[] tasksField;
        
        private string ticketField;
        
        private UserInfo userInfoField;
        
        private string vendorNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public System.Nullable<int> availableTasks {
            get {
                return this.availableTasksField;
            }
            set {
                this.availableTasksField = value;
                this.RaisePropertyChanged("availableTasks");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string organizationName {
            get {
                return this.organizationNameField;
            }
            set {
                this.organizationNameField = value;
                this.RaisePropertyChanged("organizationName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("systemRoles", IsNullable=true, Order=2)]
        public Role[] systemRoles {
            get {
                return this.systemRolesField;
            }
            set {
                this.systemRolesField = value;
                this.RaisePropertyChanged("systemRoles");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tasks", IsNullable=true, Order=3)]
        public Task[] tasks {
            get {
                return this.tasksField;
            }
            set {
                this.tasksField = value;
                this.RaisePropertyChanged("tasks");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string ticket {
            get {
                return this.ticketField;
            }
            set {
                this.ticketField = value;
                this.RaisePropertyChanged("ticket");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public UserInfo userInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
                this.RaisePropertyChanged("userInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string vendorName {
            get {
                return this.vendorNameField;
            }
            set {
                this.vendorNameField = value;
                this.RaisePropertyChanged("vendorName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.model.projectdirector.gs4tr.org/xsd")]
    public class Role : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Policy[] policiesField;
        
        private string roleIdField;
        
        private RoleInfo roleInfoField;
        
        private Task[] tasksField;
        
        private string ticketField;
        
        [System.Xml.Serialization.XmlElementAttribute("policies", IsNullable=true, Order=0)]
        public Policy[] policies {
            get {
                return this.policiesField;
            }
            set {
                this.policiesField = value;
                this.RaisePropertyChanged("policies");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string roleId {
            get {
                return this.roleIdField;
            }
            set {
                this.roleIdField = value;
                this.RaisePropertyChanged("roleId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public RoleInfo roleInfo {
            get {
                return this.roleInfoField;
            }
            set {
                this.roleInfoField = value;
                this.RaisePropertyChanged("roleInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tasks", IsNullable=true, Order=3)]
        public Task[] tasks {
            get {
                return this.tasksField;
            }
            set {
                this.tasksField = value;
                this.RaisePropertyChanged("tasks");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string ticket {
            get {
                return this.ticketField;
            }
            set {
                this.ticketField = value;
                this.RaisePropertyChanged("ticket");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
