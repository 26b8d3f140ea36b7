/*
 * Declares a Windows Forms form that holds the ERP engine and platform objects, a Wordpress data
 * object, an API path and its controls: option check boxes, action buttons, a log text box and a
 * tab control with one grid per kind of record. The constructor builds the controls first, then
 * stores the two ERP objects it receives, and only then calls Inicializa. Because of this order,
 * both references are already set when Inicializa runs.
 */
using System.Windows.Forms;


using System.Data.Odbc;
using ErpBS100;
using StdPlatBS100;
using StdBE100;
using BasBE100;
using JoeBlogs;
using VndBE100;
using InvBE100;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : System.Windows.Forms.Form
    {
        #region Variáveis

        // Objeto Motor do ERP
        private ErpBS Motor;

        // Objeto Plataforma do ERP
        private StdBSInterfPub Plataforma;

        // Classe com dados Wordpress
        private Globals.Wordpress clsDadosWordpress;

        /// <summary>
        /// Relative path kept with its trailing slash, so any text appended to it needs no leading
        /// slash.
        /// </summary>
        private string wordpress_API = "wc-api/v3/";

        #endregion

        #region Controlos

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The control fields are declared without values and stay null until the constructor's
        /// InitializeComponent call runs.
        /// </summary>
        private Button BtnIntegrar;
        private TextBox TxtLog;
        private Label label1;
        private CheckBox ChkArtigos;
        private CheckBox ChkClientes;
        private CheckBox ChkEncomendas;
        private CheckBox ChkFamilias;
        private CheckBox ChkMarcas;
        private GroupBox groupBox1;
        private Button BtnAtivarMarcas;
        private Button BtnAtivarFamilias;
        private Button BtnAtivarArtigos;
        private Button BtnLimparSync;
        private CheckBox chkLogCompleto;
        private TabControl Tabulador;
        private TabPage tabArtigos;
        private DataGridView LstArtigos;
        private TabPage tabFamilias;
        private TabPage tabSubFamilias;
        private TabPage tabMarcas;
        private TabPage tabClientes;
        private TabPage tabEncomendas;
        private DataGridView LstFamilias;
        private DataGridView LstSubFamilias;
        private DataGridViewTextBoxColumn ArtigoArtigo;
        private DataGridViewTextBoxColumn ArtigoDescricao;
        private DataGridViewTextBoxColumn ArtigoFamilia;
        private DataGridViewTextBoxColumn ArtigoSubFamilia;
        private DataGridViewTextBoxColumn ArtigoMarca;
        private DataGridViewTextBoxColumn ArtigoPVP;
        private DataGridViewTextBoxColumn ArtigoPVPPromo;
        private DataGridViewTextBoxColumn Familia;
        private DataGridViewTextBoxColumn Descricao;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn SubFamilia;
        private DataGridViewTextBoxColumn SubFamiliaDescricao;
        private DataGridView LstMarcas;
        private DataGridViewTextBoxColumn Marca;
        private DataGridViewTextBoxColumn MarcaDescricao;
        private Label label2;
        private DataGridView LstClientes;
        private DataGridViewTextBoxColumn ClienteCliente;
        private DataGridViewTextBoxColumn ClienteNome;
        private DataGridViewTextBoxColumn ClienteMorada;
        private DataGridView LstEncomendas;
        private DataGridViewTextBoxColumn EncDoc;
        private DataGridViewTextBoxColumn EncData;
        private DataGridViewTextBoxColumn EncCliente;
        private PictureBox pictureBox1;
        private Label LblVersao;
        private CheckBox ChkArtigosDescricao;
        private CheckBox ChkArtigosPrecos;
        private CheckBox ChkArtigosRascunho;
        private CheckBox ChkEncomendasFechadas;
        private Button BtnLimparLog;
        private Button BtnConfigWordpress;

        #endregion

        #region Construtor

        /// <summary>
        /// Both arguments are stored exactly as given, with no null check, so a null engine or
        /// platform is passed on unchanged.
        /// </summary>
        public FrmImportWordpress(ErpBS MotorERP, StdBSInterfPub PlataformaERP)
        {
            // Runs first, so the control fields are assigned before any later step in the
            // constructor.
            InitializeComponent();

            // Motor and Plataforma are assigned only here among the shown members, once for each
            // form instance.
            Motor = MotorERP;
            Plataforma = PlataformaERP;

            // Called last, after Motor and Plataforma are set, so it runs with both references in
            // place.
            Inicializa();
        }

        #endregion
    }
}
