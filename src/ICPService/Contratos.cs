namespace Drarotro.Wordpress.Extensibility.ICPService {

    // Pedidos e respostas das outras operações do serviço ICP; o plug-in só usa GrabarPedido, por isso não têm membros.
    [System.Runtime.Serialization.DataContractAttribute()] public class Solicitud1 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Respuesta1 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Solicitud2 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Respuesta2 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Solicitud3 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Respuesta3 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Solicitud4 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Respuesta4 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Solicitud5 { }
    [System.Runtime.Serialization.DataContractAttribute()] public class Respuesta5 { }
}
