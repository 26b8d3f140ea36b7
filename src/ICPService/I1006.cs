#pragma warning disable 1591

namespace Drarotro.Wordpress.Extensibility.ICPService {
    
    
    /// <summary>
    /// An order record whose Name and Namespace must match the service's XML exactly, or
    /// DataContractSerializer will not map incoming elements onto these members. Wire order puts
    /// members without Order first, alphabetically (CodigoEntrega, CodigoExpedicion, LinkTracking,
    /// Observaciones), then Aux1 at 4 through LineasPedido at 9. [Serializable] also lets the
    /// object pass through the classic formatters, which work on the private fields rather than on
    /// the DataMember properties.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Pedido", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContrac" +
        "ts.I1006_ConsultaEstadosPedido")]
    public class Pedido : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Excluded from the classic formatters; only DataContractSerializer fills it, storing any
        /// XML elements this class does not declare so they are written back out unchanged.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// Has no [OptionalField], so a classic-formatter stream that lacks this field fails to
        /// deserialize instead of leaving it null.
        /// </summary>
        private string CodigoEntregaField;

        /// <summary>
        /// [OptionalField] lets a classic-formatter stream without this field still deserialize,
        /// leaving it null; the same holds for each optional field below.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodigoExpedicionField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LinkTrackingField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ObservacionesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Aux1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Aux2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Aux3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DatosAuxiliaresField;

        /// <summary>
        /// Holds the array reference as given; the setter does not copy it, so later edits to the
        /// caller's array show through here.
        /// </summary>
        private Drarotro.Wordpress.Extensibility.ICPService.EstadoPedido[] EstadosPedidoField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Drarotro.Wordpress.Extensibility.ICPService.LineaPedido[] LineasPedidoField;

        /// <summary>
        /// Required by IExtensibleDataObject; the serializer reads and writes it directly, so it
        /// raises no PropertyChanged event, and clearing it drops any unknown elements from the
        /// next serialization.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// IsRequired=true makes DataContractSerializer throw when the CodigoEntrega element is
        /// absent from incoming XML; a nil element is still accepted and leaves this null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CodigoEntrega {
            get {
                return this.CodigoEntregaField;
            }
            set {
                // Compares by reference, not content: assigning a different string instance with
                // the same text still stores it and raises the event, while re-assigning the same
                // instance does nothing.
                if ((object.ReferenceEquals(this.CodigoEntregaField, value) != true)) {
                    this.CodigoEntregaField = value;
                    this.RaisePropertyChanged("CodigoEntrega");
                }
            }
        }
        
        /// <summary>
        /// No Order is set, so this member sorts alphabetically among the unordered members, right
        /// after CodigoEntrega.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodigoExpedicion {
            get {
                return this.CodigoExpedicionField;
            }
            set {
                if ((object.ReferenceEquals(this.CodigoExpedicionField, value) != true)) {
                    this.CodigoExpedicionField = value;
                    this.RaisePropertyChanged("CodigoExpedicion");
                }
            }
        }
        
        /// <summary>
        /// Optional, yet when null it is still written as a nil element, since EmitDefaultValue
        /// stays at its default of true.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkTracking {
            get {
                return this.LinkTrackingField;
            }
            set {
                if ((object.ReferenceEquals(this.LinkTrackingField, value) != true)) {
                    this.LinkTrackingField = value;
                    this.RaisePropertyChanged("LinkTracking");
                }
            }
        }
        
        /// <summary>
        /// Last of the four unordered members because O sorts after C and L; a member added later
        /// without Order would be slotted in alphabetically among these and shift the wire order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Observaciones {
            get {
                return this.ObservacionesField;
            }
            set {
                if ((object.ReferenceEquals(this.ObservacionesField, value) != true)) {
                    this.ObservacionesField = value;
                    this.RaisePropertyChanged("Observaciones");
                }
            }
        }
        
        /// <summary>
        /// Order=4 places Aux1 after every unordered member; Aux1 to LineasPedido use 4 through 9
        /// without gaps, and a new member sharing one of these values would be sorted
        /// alphabetically against its peer.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Aux1 {
            get {
                return this.Aux1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Aux1Field, value) != true)) {
                    this.Aux1Field = value;
                    this.RaisePropertyChanged("Aux1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string Aux2 {
            get {
                return this.Aux2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Aux2Field, value) != true)) {
                    this.Aux2Field = value;
                    this.RaisePropertyChanged("Aux2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string Aux3 {
            get {
                return this.Aux3Field;
            }
            set {
                if ((object.ReferenceEquals(this.Aux3Field, value) != true)) {
                    this.Aux3Field = value;
                    this.RaisePropertyChanged("Aux3");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string DatosAuxiliares {
            get {
                return this.DatosAuxiliaresField;
            }
            set {
                if ((object.ReferenceEquals(this.DatosAuxiliaresField, value) != true)) {
                    this.DatosAuxiliaresField = value;
                    this.RaisePropertyChanged("DatosAuxiliares");
                }
            }
        }
        
        /// <summary>
        /// Ordered and required: the serializer expects an EstadosPedido element after
        /// DatosAuxiliares and throws if it is missing, although an empty or nil array still
        /// satisfies the check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8, IsRequired=true)]
        public Drarotro.Wordpress.Extensibility.ICPService.EstadoPedido[] EstadosPedido {
            get {
                return this.EstadosPedidoField;
            }
            set {
                // Reference check on the array: replacing elements inside the existing array
                // raises no event; only assigning a different array does.
                if ((object.ReferenceEquals(this.EstadosPedidoField, value) != true)) {
                    this.EstadosPedidoField = value;
                    this.RaisePropertyChanged("EstadosPedido");
                }
            }
        }
        
        /// <summary>
        /// Optional, unlike EstadosPedido; the serializer runs no constructor, so when the element
        /// is absent this stays null rather than becoming an empty array.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public Drarotro.Wordpress.Extensibility.ICPService.LineaPedido[] LineasPedido {
            get {
                return this.LineasPedidoField;
            }
            set {
                if ((object.ReferenceEquals(this.LineasPedidoField, value) != true)) {
                    this.LineasPedidoField = value;
                    this.RaisePropertyChanged("LineasPedido");
                }
            }
        }
        
        /// <summary>
        /// Raised by every setter in this class with the CLR property name, so data bindings
        /// refresh when a value is replaced.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate to a local first so that a handler removed on another thread between
        /// the null check and the call cannot cause a NullReferenceException; handlers run
        /// synchronously on the setter's thread.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// One status entry of an order. Wire order is Estado then MotivoEstado (unordered,
    /// alphabetical), then FechaEstado at 2 and FechaRealEstado at 3.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="EstadoPedido", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContrac" +
        "ts.I1006_ConsultaEstadosPedido")]
    public class EstadoPedido : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// A plain int cannot tell 0 apart from absence; IsRequired on Estado makes a reply without
        /// it fail to deserialize instead of silently yielding 0.
        /// </summary>
        private int EstadoField;

        /// <summary>
        /// Nullable, so an absent or nil MotivoEstado element stays null instead of being read as
        /// 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> MotivoEstadoField;

        /// <summary>
        /// Non-nullable and required on its property; the Kind comes from the XML text, where a
        /// trailing Z gives Utc and a value with no offset gives Unspecified.
        /// </summary>
        private System.DateTime FechaEstadoField;

        private System.DateTime FechaRealEstadoField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Estado {
            get {
                return this.EstadoField;
            }
            set {
                // Value comparison, so re-assigning the same number neither stores it nor
                // notifies.
                if ((this.EstadoField.Equals(value) != true)) {
                    this.EstadoField = value;
                    this.RaisePropertyChanged("Estado");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MotivoEstado {
            get {
                return this.MotivoEstadoField;
            }
            set {
                // Nullable<int>.Equals treats two nulls as equal but null and 5 as different, so
                // going from null to 5 or from 5 to null raises MotivoEstado.
                if ((this.MotivoEstadoField.Equals(value) != true)) {
                    this.MotivoEstadoField = value;
                    this.RaisePropertyChanged("MotivoEstado");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2, IsRequired=true)]
        public System.DateTime FechaEstado {
            get {
                return this.FechaEstadoField;
            }
            set {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind, such
                // as Utc against Local at the same ticks, counts as unchanged and is not stored.
                if ((this.FechaEstadoField.Equals(value) != true)) {
                    this.FechaEstadoField = value;
                    this.RaisePropertyChanged("FechaEstado");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3, IsRequired=true)]
        public System.DateTime FechaRealEstado {
            get {
                return this.FechaRealEstadoField;
            }
            set {
                if ((this.FechaRealEstadoField.Equals(value) != true)) {
                    this.FechaRealEstadoField = value;
                    this.RaisePropertyChanged("FechaRealEstado");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same pattern as in Pedido: the local copy guards against a concurrent unsubscribe, and
        /// the name passed must match the property name for bindings to react.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// One line of an order. Wire order is NumLinea then Referencia (unordered, alphabetical), then
    /// CantidadOK 2, CantidadKO 3, Auxiliar 4 and NumerosSerie 5. The namespace string is split at
    /// a different point than in Pedido but concatenates to the same value, which all four classes
    /// share.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="LineaPedido", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContra" +
        "cts.I1006_ConsultaEstadosPedido")]
    public class LineaPedido : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int NumLineaField;

        private string ReferenciaField;

        /// <summary>
        /// Both quantity fields are plain ints with no sign or range check in this class; any value
        /// from the XML passes through unchanged.
        /// </summary>
        private int CantidadOKField;

        private int CantidadKOField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuxiliarField;

        /// <summary>
        /// A single NumeroSerie reference rather than an array, so each line carries at most one
        /// NumeroSerie object.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Drarotro.Wordpress.Extensibility.ICPService.NumeroSerie NumerosSerieField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int NumLinea {
            get {
                return this.NumLineaField;
            }
            set {
                if ((this.NumLineaField.Equals(value) != true)) {
                    this.NumLineaField = value;
                    this.RaisePropertyChanged("NumLinea");
                }
            }
        }
        
        /// <summary>
        /// Required string: the element must be present, but a nil element is accepted and leaves
        /// this null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Referencia {
            get {
                return this.ReferenciaField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferenciaField, value) != true)) {
                    this.ReferenciaField = value;
                    this.RaisePropertyChanged("Referencia");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2, IsRequired=true)]
        public int CantidadOK {
            get {
                return this.CantidadOKField;
            }
            set {
                // Value comparison on the int, so setting 3 over an existing 3 raises nothing,
                // while 3 over 0 stores it and raises CantidadOK.
                if ((this.CantidadOKField.Equals(value) != true)) {
                    this.CantidadOKField = value;
                    this.RaisePropertyChanged("CantidadOK");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3, IsRequired=true)]
        public int CantidadKO {
            get {
                return this.CantidadKOField;
            }
            set {
                if ((this.CantidadKOField.Equals(value) != true)) {
                    this.CantidadKOField = value;
                    this.RaisePropertyChanged("CantidadKO");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Auxiliar {
            get {
                return this.AuxiliarField;
            }
            set {
                if ((object.ReferenceEquals(this.AuxiliarField, value) != true)) {
                    this.AuxiliarField = value;
                    this.RaisePropertyChanged("Auxiliar");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public Drarotro.Wordpress.Extensibility.ICPService.NumeroSerie NumerosSerie {
            get {
                return this.NumerosSerieField;
            }
            set {
                // Reference check: editing the existing NumeroSerie's own properties raises that
                // object's PropertyChanged, not this one; only swapping in another object raises
                // NumerosSerie here.
                if ((object.ReferenceEquals(this.NumerosSerieField, value) != true)) {
                    this.NumerosSerieField = value;
                    this.RaisePropertyChanged("NumerosSerie");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Handlers receive this LineaPedido as sender; the local copy of the delegate keeps the
        /// null check and the call consistent under concurrent unsubscribes.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Serial-number details for one line. Wire order is the NumeroSerie element first (unordered),
    /// then Auxiliar 1, Terminal 2 and Tarjeta 3; the explicit Order keeps Terminal ahead of
    /// Tarjeta, which alphabetical sorting alone would reverse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="NumeroSerie", Namespace="http://schemas.datacontract.org/2004/07/I2C.Transmision.Negocio.ServiceContr" +
        "acts.I1006_ConsultaEstadosPedido")]
    public class NumeroSerie : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string NumeroSerieMemberField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuxiliarField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TerminalField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TarjetaField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// The Name setting reads and writes the element as NumeroSerie, while PropertyChanged
        /// reports the CLR name NumeroSerieMember, which bindings must use. C# does not allow a
        /// member to share its enclosing class's name, so the property cannot itself be called
        /// NumeroSerie.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="NumeroSerie", IsRequired=true)]
        public string NumeroSerieMember {
            get {
                return this.NumeroSerieMemberField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroSerieMemberField, value) != true)) {
                    this.NumeroSerieMemberField = value;
                    this.RaisePropertyChanged("NumeroSerieMember");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Auxiliar {
            get {
                return this.AuxiliarField;
            }
            set {
                if ((object.ReferenceEquals(this.AuxiliarField, value) != true)) {
                    this.AuxiliarField = value;
                    this.RaisePropertyChanged("Auxiliar");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Terminal {
            get {
                return this.TerminalField;
            }
            set {
                if ((object.ReferenceEquals(this.TerminalField, value) != true)) {
                    this.TerminalField = value;
                    this.RaisePropertyChanged("Terminal");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Tarjeta {
            get {
                return this.TarjetaField;
            }
            set {
                if ((object.ReferenceEquals(this.TarjetaField, value) != true)) {
                    this.TarjetaField = value;
                    this.RaisePropertyChanged("Tarjeta");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same delegate-copy pattern as the other classes; the event fires only after the new
        /// value has been stored in the field.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Service contract for six operations. ConfigurationName is the value a client endpoint's
    /// contract attribute in the application configuration must carry for the name-based
    /// ServiciosClient constructors to find it. Each operation appears twice with identical Action
    /// and ReplyAction; WCF treats the Task-returning method as the asynchronous form of the same
    /// operation, so a change to one signature must be mirrored in the other.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="ICPService.IServicios")]
    public interface IServicios {

        /// <summary>
        /// Action is sent as the SOAP action header and selects the operation on the server;
        /// ReplyAction is what the client expects on the reply, so both must match the service
        /// exactly.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/GrabarPedido", ReplyAction="http://tempuri.org/IServicios/GrabarPedidoResponse")]
        Drarotro.Wordpress.Extensibility.ICPService.Respuesta GrabarPedido(Drarotro.Wordpress.Extensibility.ICPService.Solicitud solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/GrabarPedido", ReplyAction="http://tempuri.org/IServicios/GrabarPedidoResponse")]
        global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta> GrabarPedidoAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud solicitud);

        /// <summary>
        /// Each operation has its own numbered request and reply pair: GrabarPedidoCompra uses
        /// Solicitud1 and Respuesta1, and the suffix rises by one per operation up to
        /// ConsultaEstadosPedido with Solicitud5 and Respuesta5.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/GrabarPedidoCompra", ReplyAction="http://tempuri.org/IServicios/GrabarPedidoCompraResponse")]
        Drarotro.Wordpress.Extensibility.ICPService.Respuesta1 GrabarPedidoCompra(Drarotro.Wordpress.Extensibility.ICPService.Solicitud1 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/GrabarPedidoCompra", ReplyAction="http://tempuri.org/IServicios/GrabarPedidoCompraResponse")]
        global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta1> GrabarPedidoCompraAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud1 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/GrabarReferencias", ReplyAction="http://tempuri.org/IServicios/GrabarReferenciasResponse")]
        Drarotro.Wordpress.Extensibility.ICPService.Respuesta2 GrabarReferencias(Drarotro.Wordpress.Extensibility.ICPService.Solicitud2 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/GrabarReferencias", ReplyAction="http://tempuri.org/IServicios/GrabarReferenciasResponse")]
        global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta2> GrabarReferenciasAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud2 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ConsultaStock", ReplyAction="http://tempuri.org/IServicios/ConsultaStockResponse")]
        Drarotro.Wordpress.Extensibility.ICPService.Respuesta3 ConsultaStock(Drarotro.Wordpress.Extensibility.ICPService.Solicitud3 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ConsultaStock", ReplyAction="http://tempuri.org/IServicios/ConsultaStockResponse")]
        global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta3> ConsultaStockAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud3 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/PackReferencias", ReplyAction="http://tempuri.org/IServicios/PackReferenciasResponse")]
        Drarotro.Wordpress.Extensibility.ICPService.Respuesta4 PackReferencias(Drarotro.Wordpress.Extensibility.ICPService.Solicitud4 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/PackReferencias", ReplyAction="http://tempuri.org/IServicios/PackReferenciasResponse")]
        global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta4> PackReferenciasAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud4 solicitud);

        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ConsultaEstadosPedido", ReplyAction="http://tempuri.org/IServicios/ConsultaEstadosPedidoResponse")]
        Drarotro.Wordpress.Extensibility.ICPService.Respuesta5 ConsultaEstadosPedido(Drarotro.Wordpress.Extensibility.ICPService.Solicitud5 solicitud);
        
        /// <summary>
        /// Task-returning form; errors from the service are observed through the returned Task.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServicios/ConsultaEstadosPedido", ReplyAction="http://tempuri.org/IServicios/ConsultaEstadosPedidoResponse")]
        global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta5> ConsultaEstadosPedidoAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud5 solicitud);
    }

    /// <summary>
    /// Implements IServicios by delegating each call to the channel ClientBase creates on first use
    /// of Channel. Once that channel faults it cannot be reused, so a new client is needed after a
    /// communication error. Disposing through ClientBase calls Close, which throws on a faulted
    /// channel, so Abort is the way to release one in that state.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiciosClient : System.ServiceModel.ClientBase<Drarotro.Wordpress.Extensibility.ICPService.IServicios>, Drarotro.Wordpress.Extensibility.ICPService.IServicios {

        /// <summary>
        /// Requires exactly one client endpoint for contract ICPService.IServicios in the
        /// application configuration; with none or several, construction throws.
        /// </summary>
        public ServiciosClient() {
        }

        /// <summary>
        /// Selects the configured endpoint whose name attribute equals endpointConfigurationName,
        /// which is needed when configuration holds several endpoints for the contract.
        /// </summary>
        public ServiciosClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        /// <summary>
        /// Takes binding and behaviors from the named configuration entry but replaces its address
        /// with remoteAddress, for example to point the same binding at another host.
        /// </summary>
        public ServiciosClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiciosClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Needs no configuration file at all; binding and address are both supplied in code.
        /// </summary>
        public ServiciosClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Blocks until the reply arrives or the binding's send timeout elapses; a SOAP fault
        /// surfaces as a FaultException and transport failures as CommunicationException or
        /// TimeoutException.
        /// </summary>
        public Drarotro.Wordpress.Extensibility.ICPService.Respuesta GrabarPedido(Drarotro.Wordpress.Extensibility.ICPService.Solicitud solicitud) {
            return base.Channel.GrabarPedido(solicitud);
        }

        /// <summary>
        /// Returns the channel's Task without awaiting it, so errors appear only when the caller
        /// awaits the result.
        /// </summary>
        public global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta> GrabarPedidoAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud solicitud) {
            return base.Channel.GrabarPedidoAsync(solicitud);
        }

        public Drarotro.Wordpress.Extensibility.ICPService.Respuesta1 GrabarPedidoCompra(Drarotro.Wordpress.Extensibility.ICPService.Solicitud1 solicitud) {
            return base.Channel.GrabarPedidoCompra(solicitud);
        }

        public global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta1> GrabarPedidoCompraAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud1 solicitud) {
            return base.Channel.GrabarPedidoCompraAsync(solicitud);
        }

        public Drarotro.Wordpress.Extensibility.ICPService.Respuesta2 GrabarReferencias(Drarotro.Wordpress.Extensibility.ICPService.Solicitud2 solicitud) {
            return base.Channel.GrabarReferencias(solicitud);
        }

        public global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta2> GrabarReferenciasAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud2 solicitud) {
            return base.Channel.GrabarReferenciasAsync(solicitud);
        }

        /// <summary>
        /// Like every method here it adds no logic: request and reply objects pass through
        /// unchanged and no validation is done in this class.
        /// </summary>
        public Drarotro.Wordpress.Extensibility.ICPService.Respuesta3 ConsultaStock(Drarotro.Wordpress.Extensibility.ICPService.Solicitud3 solicitud) {
            return base.Channel.ConsultaStock(solicitud);
        }

        public global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta3> ConsultaStockAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud3 solicitud) {
            return base.Channel.ConsultaStockAsync(solicitud);
        }

        public Drarotro.Wordpress.Extensibility.ICPService.Respuesta4 PackReferencias(Drarotro.Wordpress.Extensibility.ICPService.Solicitud4 solicitud) {
            return base.Channel.PackReferencias(solicitud);
        }

        public global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta4> PackReferenciasAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud4 solicitud) {
            return base.Channel.PackReferenciasAsync(solicitud);
        }

        /// <summary>
        /// Shares the single channel with every other method on this instance, so once any call
        /// faults, this one fails too.
        /// </summary>
        public Drarotro.Wordpress.Extensibility.ICPService.Respuesta5 ConsultaEstadosPedido(Drarotro.Wordpress.Extensibility.ICPService.Solicitud5 solicitud) {
            return base.Channel.ConsultaEstadosPedido(solicitud);
        }

        public global::System.Threading.Tasks.Task<Drarotro.Wordpress.Extensibility.ICPService.Respuesta5> ConsultaEstadosPedidoAsync(Drarotro.Wordpress.Extensibility.ICPService.Solicitud5 solicitud) {
            return base.Channel.ConsultaEstadosPedidoAsync(solicitud);
        }
    }
}

#pragma warning restore 1591
