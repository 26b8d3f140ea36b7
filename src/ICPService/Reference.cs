namespace Drarotro.Wordpress.Extensibility.ICPService {

    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Solicitud", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos")]
    [System.SerializableAttribute()]
    public class Solicitud : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aux1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aux2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string auxXMLField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEntregaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEntregaAuxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codigoPaisField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codigoPostalField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codigoPuntoEntregaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cuentaTransporteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string direccionEntregaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eMailField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> fechaEntregaConcertadaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Fichero[] ficherosField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string idSolicitudField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> importeContrareembolsoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Linea[] lineasField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string loginField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nombreClienteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroDocumentoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string observacionesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte operacionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string passwordField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string personaContactoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string poblacionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string provinciaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RetornoArticulo[] retornoArticulosField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sFIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> servicioEntregaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string telefonoContacto1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string telefonoContacto2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string telefonoMovilField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte tipoOrdenField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte tipoPedidoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string transporteField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux1 {
            get {
                return this.aux1Field;
            }
            set {
                if ((object.ReferenceEquals(this.aux1Field, value) != true)) {
                    this.aux1Field = value;
                    this.RaisePropertyChanged("Aux1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux2 {
            get {
                return this.aux2Field;
            }
            set {
                if ((object.ReferenceEquals(this.aux2Field, value) != true)) {
                    this.aux2Field = value;
                    this.RaisePropertyChanged("Aux2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuxXML {
            get {
                return this.auxXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.auxXMLField, value) != true)) {
                    this.auxXMLField = value;
                    this.RaisePropertyChanged("AuxXML");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodEntrega {
            get {
                return this.codEntregaField;
            }
            set {
                if ((object.ReferenceEquals(this.codEntregaField, value) != true)) {
                    this.codEntregaField = value;
                    this.RaisePropertyChanged("CodEntrega");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodEntregaAux {
            get {
                return this.codEntregaAuxField;
            }
            set {
                if ((object.ReferenceEquals(this.codEntregaAuxField, value) != true)) {
                    this.codEntregaAuxField = value;
                    this.RaisePropertyChanged("CodEntregaAux");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoPais {
            get {
                return this.codigoPaisField;
            }
            set {
                if ((object.ReferenceEquals(this.codigoPaisField, value) != true)) {
                    this.codigoPaisField = value;
                    this.RaisePropertyChanged("CodigoPais");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoPostal {
            get {
                return this.codigoPostalField;
            }
            set {
                if ((object.ReferenceEquals(this.codigoPostalField, value) != true)) {
                    this.codigoPostalField = value;
                    this.RaisePropertyChanged("CodigoPostal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoPuntoEntrega {
            get {
                return this.codigoPuntoEntregaField;
            }
            set {
                if ((object.ReferenceEquals(this.codigoPuntoEntregaField, value) != true)) {
                    this.codigoPuntoEntregaField = value;
                    this.RaisePropertyChanged("CodigoPuntoEntrega");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CuentaTransporte {
            get {
                return this.cuentaTransporteField;
            }
            set {
                if ((object.ReferenceEquals(this.cuentaTransporteField, value) != true)) {
                    this.cuentaTransporteField = value;
                    this.RaisePropertyChanged("CuentaTransporte");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DireccionEntrega {
            get {
                return this.direccionEntregaField;
            }
            set {
                if ((object.ReferenceEquals(this.direccionEntregaField, value) != true)) {
                    this.direccionEntregaField = value;
                    this.RaisePropertyChanged("DireccionEntrega");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                if ((object.ReferenceEquals(this.eMailField, value) != true)) {
                    this.eMailField = value;
                    this.RaisePropertyChanged("EMail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FechaEntregaConcertada {
            get {
                return this.fechaEntregaConcertadaField;
            }
            set {
                if ((this.fechaEntregaConcertadaField.Equals(value) != true)) {
                    this.fechaEntregaConcertadaField = value;
                    this.RaisePropertyChanged("FechaEntregaConcertada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Fichero[] Ficheros {
            get {
                return this.ficherosField;
            }
            set {
                if ((object.ReferenceEquals(this.ficherosField, value) != true)) {
                    this.ficherosField = value;
                    this.RaisePropertyChanged("Ficheros");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdSolicitud {
            get {
                return this.idSolicitudField;
            }
            set {
                if ((object.ReferenceEquals(this.idSolicitudField, value) != true)) {
                    this.idSolicitudField = value;
                    this.RaisePropertyChanged("IdSolicitud");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> ImporteContrareembolso {
            get {
                return this.importeContrareembolsoField;
            }
            set {
                if ((this.importeContrareembolsoField.Equals(value) != true)) {
                    this.importeContrareembolsoField = value;
                    this.RaisePropertyChanged("ImporteContrareembolso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Linea[] Lineas {
            get {
                return this.lineasField;
            }
            set {
                if ((object.ReferenceEquals(this.lineasField, value) != true)) {
                    this.lineasField = value;
                    this.RaisePropertyChanged("Lineas");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Login {
            get {
                return this.loginField;
            }
            set {
                if ((object.ReferenceEquals(this.loginField, value) != true)) {
                    this.loginField = value;
                    this.RaisePropertyChanged("Login");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NombreCliente {
            get {
                return this.nombreClienteField;
            }
            set {
                if ((object.ReferenceEquals(this.nombreClienteField, value) != true)) {
                    this.nombreClienteField = value;
                    this.RaisePropertyChanged("NombreCliente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumeroDocumento {
            get {
                return this.numeroDocumentoField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroDocumentoField, value) != true)) {
                    this.numeroDocumentoField = value;
                    this.RaisePropertyChanged("NumeroDocumento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Observaciones {
            get {
                return this.observacionesField;
            }
            set {
                if ((object.ReferenceEquals(this.observacionesField, value) != true)) {
                    this.observacionesField = value;
                    this.RaisePropertyChanged("Observaciones");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Operacion {
            get {
                return this.operacionField;
            }
            set {
                if ((this.operacionField.Equals(value) != true)) {
                    this.operacionField = value;
                    this.RaisePropertyChanged("Operacion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                if ((object.ReferenceEquals(this.passwordField, value) != true)) {
                    this.passwordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonaContacto {
            get {
                return this.personaContactoField;
            }
            set {
                if ((object.ReferenceEquals(this.personaContactoField, value) != true)) {
                    this.personaContactoField = value;
                    this.RaisePropertyChanged("PersonaContacto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Poblacion {
            get {
                return this.poblacionField;
            }
            set {
                if ((object.ReferenceEquals(this.poblacionField, value) != true)) {
                    this.poblacionField = value;
                    this.RaisePropertyChanged("Poblacion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Provincia {
            get {
                return this.provinciaField;
            }
            set {
                if ((object.ReferenceEquals(this.provinciaField, value) != true)) {
                    this.provinciaField = value;
                    this.RaisePropertyChanged("Provincia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RetornoArticulo[] RetornoArticulos {
            get {
                return this.retornoArticulosField;
            }
            set {
                if ((object.ReferenceEquals(this.retornoArticulosField, value) != true)) {
                    this.retornoArticulosField = value;
                    this.RaisePropertyChanged("RetornoArticulos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SFID {
            get {
                return this.sFIDField;
            }
            set {
                if ((object.ReferenceEquals(this.sFIDField, value) != true)) {
                    this.sFIDField = value;
                    this.RaisePropertyChanged("SFID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> ServicioEntrega {
            get {
                return this.servicioEntregaField;
            }
            set {
                if ((this.servicioEntregaField.Equals(value) != true)) {
                    this.servicioEntregaField = value;
                    this.RaisePropertyChanged("ServicioEntrega");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TelefonoContacto1 {
            get {
                return this.telefonoContacto1Field;
            }
            set {
                if ((object.ReferenceEquals(this.telefonoContacto1Field, value) != true)) {
                    this.telefonoContacto1Field = value;
                    this.RaisePropertyChanged("TelefonoContacto1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TelefonoContacto2 {
            get {
                return this.telefonoContacto2Field;
            }
            set {
                if ((object.ReferenceEquals(this.telefonoContacto2Field, value) != true)) {
                    this.telefonoContacto2Field = value;
                    this.RaisePropertyChanged("TelefonoContacto2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TelefonoMovil {
            get {
                return this.telefonoMovilField;
            }
            set {
                if ((object.ReferenceEquals(this.telefonoMovilField, value) != true)) {
                    this.telefonoMovilField = value;
                    this.RaisePropertyChanged("TelefonoMovil");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TipoOrden {
            get {
                return this.tipoOrdenField;
            }
            set {
                if ((this.tipoOrdenField.Equals(value) != true)) {
                    this.tipoOrdenField = value;
                    this.RaisePropertyChanged("TipoOrden");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TipoPedido {
            get {
                return this.tipoPedidoField;
            }
            set {
                if ((this.tipoPedidoField.Equals(value) != true)) {
                    this.tipoPedidoField = value;
                    this.RaisePropertyChanged("TipoPedido");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Transporte {
            get {
                return this.transporteField;
            }
            set {
                if ((object.ReferenceEquals(this.transporteField, value) != true)) {
                    this.transporteField = value;
                    this.RaisePropertyChanged("Transporte");
                }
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
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Fichero", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos")]
    [System.SerializableAttribute()]
    public class Fichero : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string extensionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ficheroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipoField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                if ((object.ReferenceEquals(this.extensionField, value) != true)) {
                    this.extensionField = value;
                    this.RaisePropertyChanged("Extension");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Fichero")]
        public byte[] FicheroMember {
            get {
                return this.ficheroField;
            }
            set {
                if ((object.ReferenceEquals(this.ficheroField, value) != true)) {
                    this.ficheroField = value;
                    this.RaisePropertyChanged("FicheroMember");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tipo {
            get {
                return this.tipoField;
            }
            set {
                if ((object.ReferenceEquals(this.tipoField, value) != true)) {
                    this.tipoField = value;
                    this.RaisePropertyChanged("Tipo");
                }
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

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Linea", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos")]
    [System.SerializableAttribute()]
    public class Linea : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string auxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aux2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aux3Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int cantidadField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> ivaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NSerie[] nSeriesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int numLineaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> porcentajeDescuentoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> precioUnitarioField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string referenciaField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux {
            get {
                return this.auxField;
            }
            set {
                if ((object.ReferenceEquals(this.auxField, value) != true)) {
                    this.auxField = value;
                    this.RaisePropertyChanged("Aux");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux2 {
            get {
                return this.aux2Field;
            }
            set {
                if ((object.ReferenceEquals(this.aux2Field, value) != true)) {
                    this.aux2Field = value;
                    this.RaisePropertyChanged("Aux2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux3 {
            get {
                return this.aux3Field;
            }
            set {
                if ((object.ReferenceEquals(this.aux3Field, value) != true)) {
                    this.aux3Field = value;
                    this.RaisePropertyChanged("Aux3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Cantidad {
            get {
                return this.cantidadField;
            }
            set {
                if ((this.cantidadField.Equals(value) != true)) {
                    this.cantidadField = value;
                    this.RaisePropertyChanged("Cantidad");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Iva {
            get {
                return this.ivaField;
            }
            set {
                if ((this.ivaField.Equals(value) != true)) {
                    this.ivaField = value;
                    this.RaisePropertyChanged("Iva");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NSerie[] NSeries {
            get {
                return this.nSeriesField;
            }
            set {
                if ((object.ReferenceEquals(this.nSeriesField, value) != true)) {
                    this.nSeriesField = value;
                    this.RaisePropertyChanged("NSeries");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumLinea {
            get {
                return this.numLineaField;
            }
            set {
                if ((this.numLineaField.Equals(value) != true)) {
                    this.numLineaField = value;
                    this.RaisePropertyChanged("NumLinea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> PorcentajeDescuento {
            get {
                return this.porcentajeDescuentoField;
            }
            set {
                if ((this.porcentajeDescuentoField.Equals(value) != true)) {
                    this.porcentajeDescuentoField = value;
                    this.RaisePropertyChanged("PorcentajeDescuento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> PrecioUnitario {
            get {
                return this.precioUnitarioField;
            }
            set {
                if ((this.precioUnitarioField.Equals(value) != true)) {
                    this.precioUnitarioField = value;
                    this.RaisePropertyChanged("PrecioUnitario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Referencia {
            get {
                return this.referenciaField;
            }
            set {
                if ((object.ReferenceEquals(this.referenciaField, value) != true)) {
                    this.referenciaField = value;
                    this.RaisePropertyChanged("Referencia");
                }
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
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RetornoArticulo", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos")]
    [System.SerializableAttribute()]
    public class RetornoArticulo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string auxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aux2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aux3Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int cantidadField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> ivaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int numLineaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> porcentajeDescuentoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> precioUnitarioField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string referenciaField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux {
            get {
                return this.auxField;
            }
            set {
                if ((object.ReferenceEquals(this.auxField, value) != true)) {
                    this.auxField = value;
                    this.RaisePropertyChanged("Aux");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux2 {
            get {
                return this.aux2Field;
            }
            set {
                if ((object.ReferenceEquals(this.aux2Field, value) != true)) {
                    this.aux2Field = value;
                    this.RaisePropertyChanged("Aux2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux3 {
            get {
                return this.aux3Field;
            }
            set {
                if ((object.ReferenceEquals(this.aux3Field, value) != true)) {
                    this.aux3Field = value;
                    this.RaisePropertyChanged("Aux3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Cantidad {
            get {
                return this.cantidadField;
            }
            set {
                if ((this.cantidadField.Equals(value) != true)) {
                    this.cantidadField = value;
                    this.RaisePropertyChanged("Cantidad");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Iva {
            get {
                return this.ivaField;
            }
            set {
                if ((this.ivaField.Equals(value) != true)) {
                    this.ivaField = value;
                    this.RaisePropertyChanged("Iva");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumLinea {
            get {
                return this.numLineaField;
            }
            set {
                if ((this.numLineaField.Equals(value) != true)) {
                    this.numLineaField = value;
                    this.RaisePropertyChanged("NumLinea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> PorcentajeDescuento {
            get {
                return this.porcentajeDescuentoField;
            }
            set {
                if ((this.porcentajeDescuentoField.Equals(value) != true)) {
                    this.porcentajeDescuentoField = value;
                    this.RaisePropertyChanged("PorcentajeDescuento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> PrecioUnitario {
            get {
                return this.precioUnitarioField;
            }
            set {
                if ((this.precioUnitarioField.Equals(value) != true)) {
                    this.precioUnitarioField = value;
                    this.RaisePropertyChanged("PrecioUnitario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Referencia {
            get {
                return this.referenciaField;
            }
            set {
                if ((object.ReferenceEquals(this.referenciaField, value) != true)) {
                    this.referenciaField = value;
                    this.RaisePropertyChanged("Referencia");
                }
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
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NSerie", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos")]
    [System.SerializableAttribute()]
    public class NSerie : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string auxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tarjetaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string terminalField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aux {
            get {
                return this.auxField;
            }
            set {
                if ((object.ReferenceEquals(this.auxField, value) != true)) {
                    this.auxField = value;
                    this.RaisePropertyChanged("Aux");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tarjeta {
            get {
                return this.tarjetaField;
            }
            set {
                if ((object.ReferenceEquals(this.tarjetaField, value) != true)) {
                    this.tarjetaField = value;
                    this.RaisePropertyChanged("Tarjeta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Terminal {
            get {
                return this.terminalField;
            }
            set {
                if ((object.ReferenceEquals(this.terminalField, value) != true)) {
                    this.terminalField = value;
                    this.RaisePropertyChanged("Terminal");
                }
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

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Respuesta", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContracts.I1001_GrabarPedidos")]
    [System.SerializableAttribute()]
    public class Respuesta : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int codResultadoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descripcionErrorField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodResultado {
            get {
                return this.codResultadoField;
            }
            set {
                if ((this.codResultadoField.Equals(value) != true)) {
                    this.codResultadoField = value;
                    this.RaisePropertyChanged("CodResultado");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DescripcionError {
            get {
                return this.descripcionErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.descripcionErrorField, value) != true)) {
                    this.descripcionErrorField = value;
                    this.RaisePropertyChanged("DescripcionError");
                }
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
