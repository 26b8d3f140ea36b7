/*
 * Declares an enumeration of HTTP request verbs nested in the import form, giving each verb a
 * fixed integer value.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

using Microsoft.CSharp.RuntimeBinder;

using StdPlatBS100;
using StdBE100;
using BasBE100;
using ErpBS100;
using CmpBE100;
using IntBE100;
using InvBE100;
using IBasBS100;
using ICmpBS100;
using IIntBS100;
using IInvBS100;
using IVndBS100;
using VndBE100;
using ErpDS100;

using FluentFTP;
using System.Collections.Concurrent;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        public enum RequestMethod
        {
            /// <summary>
            /// Numbering starts at 1, so default(RequestMethod) is 0, which matches no named verb.
            /// </summary>
            HEAD = 1,
            GET = 2,
            POST = 3,
            PUT = 4,
            PATCH = 5,
            DELETE = 6,
        };
    }
}
