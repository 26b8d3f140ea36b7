/*
 * The two global using static lines let every file of the project use Common's static members, and
 * the types nested in Wordpress, without qualification. Wordpress itself has only instance fields:
 * store address, API key and secret, admin login, price tables, integration flags, order document
 * type and series, and FTP details; all its strings start empty. The nested classes are data
 * contracts whose member names match the store's JSON. Every member has EmitDefaultValue = false,
 * so a null member is left out, and value members are nullable so that 0 or false can still be
 * written. The List subclasses give named types for JSON arrays.
 */
global using static Drarotro.Wordpress.Extensibility.Common;
global using static Drarotro.Wordpress.Extensibility.Globals.Wordpress;

namespace Drarotro.Wordpress.Extensibility.Globals
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Dados da loja (definições lidas da TDU_ConfigWordpress e do FTP) e as classes dos dados da loja,
    /// serializadas em JSON com os nomes da API da loja; um membro não preenchido não é enviado.
    /// </summary>
    public class Wordpress
    {
        /// <summary>
        /// When this does not start with "https" in any case, GetOAuthEndPoint adds OAuth
        /// parameters to each request and signs this value followed by the endpoint, so the two
        /// must join into the exact address requested; with https nothing is added.
        /// </summary>
        public string wordpress_url = "";
        public string wordpress_key = "";
        /// <summary>
        /// GetOAuthEndPoint appends "&amp;" to this value and uses the result as the HMAC key of
        /// the signature.
        /// </summary>
        public string wordpress_secret = "";
        public string wordpress_API = "";
        public string UserAdmin = "";
        public string PasswordAdmin = "";
        public string TabelaPVP = "";
        public string TabelaPVPPromo = "";
        public bool UtilizaIdiomas;
        public bool IntegraStocks;
        public bool IntegraTaxasIva;
        /// <summary>
        /// Initialize does not set TipoDoc and SerieDoc; IntegrateERP writes them each time it
        /// opens the store window.
        /// </summary>
        public string TipoDoc = "";
        public string SerieDoc = "";
        public string FTPAddress = "";
        public string FTPLogin = "";
        public string FTPPassword = "";
        public string FTPWebSite = "";

        // Versão de demonstração: limita cada sincronização a 10 artigos e 10 clientes.
        public bool IsDemoVersion = true;

        /// <summary>
        /// A plain int member equal to 0 would be dropped under EmitDefaultValue = false, but an
        /// int? of 0 is written and only null is dropped: stock_quantity = 0 gives
        /// "stock_quantity":0, while an unset stock_quantity gives no member.
        /// </summary>
        [DataContract]
        public class Product
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string title;
            [DataMember(EmitDefaultValue = false)] public string sku;
            [DataMember(EmitDefaultValue = false)] public string status;
            /// <summary>
            /// The three prices are separate nullable members, so one can be sent while the others
            /// stay out of the JSON.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public decimal? price;
            [DataMember(EmitDefaultValue = false)] public decimal? regular_price;
            [DataMember(EmitDefaultValue = false)] public decimal? sale_price;
            [DataMember(EmitDefaultValue = false)] public string description;
            [DataMember(EmitDefaultValue = false)] public string short_description;
            [DataMember(EmitDefaultValue = false)] public bool? enable_html_description;
            [DataMember(EmitDefaultValue = false)] public bool? enable_html_short_description;
            [DataMember(EmitDefaultValue = false)] public bool? managing_stock;
            /// <summary>
            /// Stock is a double? while prices are decimal?, so a decimal quantity needs an
            /// explicit conversion to be stored here.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public double? stock_quantity;
            [DataMember(EmitDefaultValue = false)] public bool? in_stock;
            [DataMember(EmitDefaultValue = false)] public string tax_status;
            [DataMember(EmitDefaultValue = false)] public string tax_class;
            [DataMember(EmitDefaultValue = false)] public string weight;
            /// <summary>
            /// Despite its name, dimensions is one object with three text members, not a list.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public DimensionList dimensions;
            /// <summary>
            /// The @ only lets the C# keyword serve as a field name; the JSON member is named
            /// virtual.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public bool? @virtual;
            [DataMember(EmitDefaultValue = false)] public bool? downloadable;
            /// <summary>
            /// categories and tags hold object items, so their element shape is left open; the id
            /// lists below hold plain ints.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public List<object> categories;
            [DataMember(EmitDefaultValue = false)] public List<object> tags;
            [DataMember(EmitDefaultValue = false)] public List<int> related_ids;
            [DataMember(EmitDefaultValue = false)] public List<int> upsell_ids;
            [DataMember(EmitDefaultValue = false)] public DownloadList downloads;
            [DataMember(EmitDefaultValue = false)] public ImageList images;
            [DataMember(EmitDefaultValue = false)] public string featured_src;
        }

        /// <summary>
        /// ProductList has no DataContract attribute; as a List&lt;Product&gt; subclass it is
        /// handled as a JSON array of Product.
        /// </summary>
        public class ProductList : List<Product> { }

        [DataContract]
        public class DimensionList
        {
            [DataMember(EmitDefaultValue = false)] public string length;
            [DataMember(EmitDefaultValue = false)] public string width;
            [DataMember(EmitDefaultValue = false)] public string height;
        }

        /// <summary>
        /// Download's id is text, unlike the int? ids of the other classes.
        /// </summary>
        [DataContract]
        public class Download
        {
            [DataMember(EmitDefaultValue = false)] public string id;
            [DataMember(EmitDefaultValue = false)] public string name;
            [DataMember(EmitDefaultValue = false)] public string file;
        }

        public class DownloadList : List<Download> { }

        [DataContract]
        public class Image
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string src;
            [DataMember(EmitDefaultValue = false)] public string title;
            [DataMember(EmitDefaultValue = false)] public string alt;
            /// <summary>
            /// position is int?, so an image at position 0 still has it written.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public int? position;
        }

        public class ImageList : List<Image> { }

        [DataContract]
        public class Product_Category
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string name;
            [DataMember(EmitDefaultValue = false)] public string slug;
            /// <summary>
            /// parent is int? too, so a parent of 0 is written rather than dropped.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public int? parent;
            [DataMember(EmitDefaultValue = false)] public string description;
        }

        public class ProductCategoryList : List<Product_Category> { }

        [DataContract]
        public class Product_Tag
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string name;
            [DataMember(EmitDefaultValue = false)] public string slug;
            [DataMember(EmitDefaultValue = false)] public string description;
        }

        public class ProductTagList : List<Product_Tag> { }

        [DataContract]
        public class Tax
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string country;
            /// <summary>
            /// The tax rate is kept as text, not as a number.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public string rate;
            [DataMember(EmitDefaultValue = false)] public string name;
            [DataMember(EmitDefaultValue = false)] public bool? shipping;
            /// <summary>
            /// The @ lets the keyword class be a field name; the JSON member is class.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public string @class;
        }

        /// <summary>
        /// A tax class has no id member; slug is the only key it carries.
        /// </summary>
        [DataContract]
        public class Tax_Class
        {
            [DataMember(EmitDefaultValue = false)] public string slug;
            [DataMember(EmitDefaultValue = false)] public string name;
        }

        public class Tax_Class_List : List<Tax_Class> { }

        [DataContract]
        public class ShippingAddress
        {
            [DataMember(EmitDefaultValue = false)] public string first_name;
            [DataMember(EmitDefaultValue = false)] public string last_name;
            [DataMember(EmitDefaultValue = false)] public string address_1;
            [DataMember(EmitDefaultValue = false)] public string address_2;
            [DataMember(EmitDefaultValue = false)] public string city;
            [DataMember(EmitDefaultValue = false)] public string postcode;
            [DataMember(EmitDefaultValue = false)] public string country;
        }

        /// <summary>
        /// BillingAddress inherits the seven address members, so its JSON holds those plus email
        /// and phone; the base class also needs DataContract for the inherited members to be
        /// serialized.
        /// </summary>
        [DataContract]
        public class BillingAddress : ShippingAddress
        {
            [DataMember(EmitDefaultValue = false)] public string email;
            [DataMember(EmitDefaultValue = false)] public string phone;
        }

        [DataContract]
        public class Customer
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string email;
            [DataMember(EmitDefaultValue = false)] public string first_name;
            [DataMember(EmitDefaultValue = false)] public string last_name;
            [DataMember(EmitDefaultValue = false)] public string username;
            [DataMember(EmitDefaultValue = false)] public string password;
            [DataMember(EmitDefaultValue = false)] public BillingAddress billing_address;
            [DataMember(EmitDefaultValue = false)] public ShippingAddress shipping_address;
        }

        [DataContract]
        public class PaymentDetails
        {
            [DataMember(EmitDefaultValue = false)] public string method_title;
        }

        [DataContract]
        public class LineItem
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string sku;
            [DataMember(EmitDefaultValue = false)] public string name;
            /// <summary>
            /// quantity is decimal?, so fractional quantities fit.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public decimal? quantity;
            [DataMember(EmitDefaultValue = false)] public decimal? price;
            [DataMember(EmitDefaultValue = false)] public decimal? total;
            [DataMember(EmitDefaultValue = false)] public decimal? total_tax;
        }

        [DataContract]
        public class Order
        {
            [DataMember(EmitDefaultValue = false)] public int? id;
            [DataMember(EmitDefaultValue = false)] public string status;
            /// <summary>
            /// customer_id and the customer object are separate members; either can be set without
            /// the other.
            /// </summary>
            [DataMember(EmitDefaultValue = false)] public int? customer_id;
            [DataMember(EmitDefaultValue = false)] public string note;
            [DataMember(EmitDefaultValue = false)] public decimal? total_shipping;
            [DataMember(EmitDefaultValue = false)] public Customer customer;
            [DataMember(EmitDefaultValue = false)] public BillingAddress billing_address;
            [DataMember(EmitDefaultValue = false)] public ShippingAddress shipping_address;
            [DataMember(EmitDefaultValue = false)] public PaymentDetails payment_details;
            [DataMember(EmitDefaultValue = false)] public List<LineItem> line_items;
        }

        public class OrderList : List<Order> { }
    }
}

namespace Drarotro.Wordpress.Extensibility
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Um erro devolvido pela loja: {"code":"...","message":"..."}; só a mensagem é lida.
    /// </summary>
    [DataContract]
    public class ErrorMessage
    {
        [DataMember] public string message;
    }
}
