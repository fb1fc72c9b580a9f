using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "EntityBase", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [KnownType(typeof(Company))]
    [KnownType(typeof(AssetGroup))]
    [KnownType(typeof(Asset))]
    [KnownType(typeof(AssetData))]
    public class EntityBase : object, IExtensibleDataObject, INotifyPropertyChanged
    {

        [NonSerialized()]
        private ExtensionDataObject extensionDataField;

        [OptionalField()]
        private Guid IdField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember()]
        public Guid Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                if ((this.IdField.Equals(value) != true))
                {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
