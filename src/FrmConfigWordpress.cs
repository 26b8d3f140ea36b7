/*
 * Windows Forms dialog that edits one configuration row of TDU_ConfigWordpress through the ERP
 * engine. On construction it fills the order-document combo from sales document series, then
 * copies the first configuration row into the controls. Saving, from the button or when the form
 * closes, runs the field checks first. If a check fails, the errors go to the red label and
 * nothing is saved, and closing is cancelled until every check passes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using StdBE100;
using StdPlatBS100;
using ErpBS100;

namespace Drarotro.Wordpress.Extensibility
{
    public class FrmConfigWordpress : Form
    {

        /// <summary>
        /// The ERP engine runs the read queries that fill the combo and the fields. Plataforma,
        /// below, runs the save statement.
        /// </summary>
        private ErpBS Motor;
        private StdBSInterfPub Plataforma;

        private Label label1;
        private TextBox TxtSiteURL;
        private TextBox TxtWooCommerceKey;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox TxtWooCommerceSecret;
        private Label label8;
        private Button BtnGravar;
        private Label label10;
        private Label LblErro;
        private TextBox TxtLoginWordPress;
        private TextBox TxtPasswordWordPress;
        private Label label11;
        private TextBox TxtTabelaPVP;
        private TextBox TxtTabelaPVPPromocao;
        private CheckBox ChkUtilizaIdiomas;
        private CheckBox ChkIntegraStocks;
        private CheckBox ChkIntegraTaxasIva;
        /// <summary>
        /// Hidden label that holds the loaded row's CDU_ID. It stays empty when the table has no
        /// rows.
        /// </summary>
        private Label LblCDU_ID;
        private ComboBox cmbDocEncomenda;
        private Label label6;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The controls must exist before Inicializa fills them, so InitializeComponent runs first.
        /// </summary>
        public FrmConfigWordpress(ref ErpBS100.ErpBS MotorERP, ref StdBSInterfPub PlataformaERP)
        {
            InitializeComponent();

            Motor = MotorERP;
            Plataforma = PlataformaERP;

            Inicializa();
        }

        /// <summary>
        /// The order matters: the combo must already hold its items before CarregaDados looks up
        /// the saved document among them.
        /// </summary>
        private void Inicializa()
        {
            CarregaDocumentos();
            CarregaDados();
        }

        /// <summary>
        /// Each result row gives column 0, the "Documento/Serie" code, as the item's Value and
        /// column 1 as its displayed Name. A placeholder with an empty Value comes first, so
        /// leaving it selected fails validation.
        /// </summary>
        private void CarregaDocumentos()
        {
            string sSQL = "";

            sSQL = "select Documento + '/' + SS.Serie, SS.Descricao + ' - ' +  Documento + '/' + SS.Serie as Descricao ";
            sSQL += " from DocumentosVenda DS WITH (NOLOCK) Inner Join SeriesVendas SS  WITH (NOLOCK) on DS.Documento=SS.TipoDoc ";
            // Only series whose end year is last year or later are listed, so a saved document
            // whose series ended earlier will not appear.
            sSQL += " Where YEAR(SS.DataFinal) >= Year(getdate())-1 ";
            sSQL += " and DS.TipoDocumento='2' ";
            sSQL += "order by TipoDocumento, Descricao";

            StdBELista Documentos = Motor.Consulta(sSQL);

            cmbDocEncomenda.Items.Clear();
            cmbDocEncomenda.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            Documentos.NoInicio();

            while (!Documentos.NoFim())
            {
                cmbDocEncomenda.Items.Add(new ItemComboBox(Documentos.Valor(1).ToString(), Documentos.Valor(0).ToString()));

                Documentos.Seguinte();
            }
        }

        /// <summary>
        /// Only the first row is read, because of the break. With an empty table, LblCDU_ID stays
        /// empty and the price table boxes keep their designer defaults, PVP1 and PVP2.
        /// </summary>
        private void CarregaDados()
        {
            //Inicializa valores
            TxtSiteURL.Text = "";
            TxtWooCommerceSecret.Text = "";
            TxtWooCommerceKey.Text = "";
            TxtLoginWordPress.Text = "";
            LblErro.Text = "";


            string sSQL = "select * From TDU_ConfigWordpress ";

            StdBELista Config = Motor.Consulta(sSQL);

            Config.NoInicio();
            while (!Config.NoFim())
            {
                LblCDU_ID.Text = Utils.FStr(Config.Valor("CDU_ID"));

                TxtSiteURL.Text = Utils.FStr(Config.Valor("CDU_SiteURL"));
                TxtWooCommerceKey.Text = Utils.FStr(Config.Valor("CDU_WooCommerceKey"));
                TxtWooCommerceSecret.Text = Utils.FStr(Config.Valor("CDU_WooCommerceSecret"));
                TxtLoginWordPress.Text = Utils.FStr(Config.Valor("CDU_LoginWordPress"));
                TxtPasswordWordPress.Text = Utils.FStr(Config.Valor("CDU_PasswordWordPress"));
                TxtTabelaPVP.Text = Utils.FStr(Config.Valor("CDU_TabelaPVP"));
                TxtTabelaPVPPromocao.Text = Utils.FStr(Config.Valor("CDU_TabelaPVPPromocao"));
                ChkUtilizaIdiomas.Checked = Utils.FBool(Config.Valor("CDU_UtilizaIdiomas"));
                ChkIntegraStocks.Checked = Utils.FBool(Config.Valor("CDU_IntegraStocks"));
                ChkIntegraTaxasIva.Checked = Utils.FBool(Config.Valor("CDU_IntegraTaxasIva"));

                // The combo is matched only when both type and series are stored. For example,
                // type "ECL" and series "A" give "ECL/A". If no item has that Value,
                // FirstOrDefault yields null and the combo is left with no selection, which
                // ValidaCampos then reports.
                if (!string.IsNullOrEmpty(Utils.FStr(Config.Valor("CDU_TipoDocEncomenda"))) && !string.IsNullOrEmpty(Utils.FStr(Config.Valor("CDU_SerieDocEncomenda"))))
                {
                    string valorDoc = Utils.FStr(Config.Valor("CDU_TipoDocEncomenda")) + "/" + Utils.FStr(Config.Valor("CDU_SerieDocEncomenda"));
                    cmbDocEncomenda.SelectedItem = cmbDocEncomenda.Items.Cast<ItemComboBox>().FirstOrDefault(i => i.Value == valorDoc);
                }

                break;
            }
        }

        /// <summary>
        /// Nothing is saved on errors, and the error label shows the full message list.
        /// </summary>
        private void BtnGravar_Click(object sender, EventArgs e)
        {
            string erros = ValidaCampos();
            if (string.IsNullOrEmpty(erros))
            {
                Gravar();
            }
            else
            {
                LblErro.Text = erros;
            }
        }
        private void Gravar()
        {
            StdBE100.StdBEExecSql Campos = new StdBE100.StdBEExecSql();

            // The true flag marks CDU_ID as the key field of the statement; a loaded key updates that
            // row, an empty one inserts a new row.
            Campos.AddCampo("CDU_ID", LblCDU_ID.Text, true);
            Campos.AddCampo("CDU_SiteURL", TxtSiteURL.Text);
            Campos.AddCampo("CDU_WooCommerceKey", TxtWooCommerceKey.Text);
            Campos.AddCampo("CDU_WooCommerceSecret", TxtWooCommerceSecret.Text);
            Campos.AddCampo("CDU_LoginWordPress", TxtLoginWordPress.Text);
            Campos.AddCampo("CDU_PasswordWordPress", TxtPasswordWordPress.Text);
            Campos.AddCampo("CDU_TabelaPVP", TxtTabelaPVP.Text);
            Campos.AddCampo("CDU_TabelaPVPPromocao", TxtTabelaPVPPromocao.Text);
            // Check boxes are stored as 1 or 0.
            Campos.AddCampo("CDU_UtilizaIdiomas", ChkUtilizaIdiomas.Checked ? 1 : 0);
            Campos.AddCampo("CDU_IntegraStocks", ChkIntegraStocks.Checked ? 1 : 0);
            Campos.AddCampo("CDU_IntegraTaxasIva", ChkIntegraTaxasIva.Checked ? 1 : 0);

            ItemComboBox ItemSelecDoc = (ItemComboBox)cmbDocEncomenda.SelectedItem;

            // IndexOf > 0 needs at least one character before the slash, so an empty Value skips
            // this block and the statement has no document columns. For "ECL/A", Split gives "ECL"
            // as the type and "A" as the series.
            if (ItemSelecDoc.Value.IndexOf("/") > 0)
            {
                Campos.AddCampo("CDU_TipoDocEncomenda", ItemSelecDoc.Value.Split('/')[0]);
                Campos.AddCampo("CDU_SerieDocEncomenda", ItemSelecDoc.Value.Split('/')[1]);
            }

            Campos.Tabela = "TDU_ConfigWordpress";
            Campos.tpQuery = LblCDU_ID.Text.Length > 0 ? StdBETipos.EnumTpQuery.tpUpdate : StdBETipos.EnumTpQuery.tpInsert;

            Plataforma.ExecSql.Executa(Campos);
            
        }

        /// <summary>
        /// Returns an empty string when every check passes. Otherwise each missing field adds one
        /// message preceded by a line break, so the text starts with a new line. Trim makes
        /// whitespace-only input count as missing. The promotion table and the check boxes are not
        /// checked.
        /// </summary>
        private string ValidaCampos()
        {
            string erros = string.Empty;

            if (TxtSiteURL.Text.Trim().Length == 0)
                erros += Environment.NewLine + "URL do site não preenchido";
            if (TxtWooCommerceKey.Text.Trim().Length == 0)
                erros += Environment.NewLine + "Woocommerce Key não preenchido";
            if (TxtWooCommerceSecret.Text.Trim().Length == 0)
                erros += Environment.NewLine + "Woocommerce Secret não definido";
            if (TxtLoginWordPress.Text.Trim().Length == 0)
                erros += Environment.NewLine + "Login Wordpress não definido";
            if (TxtPasswordWordPress.Text.Trim().Length == 0)
                erros += Environment.NewLine + "Password Wordpress não definida";
            if (TxtTabelaPVP.Text.Trim().Length == 0)
                erros += Environment.NewLine + "Tabela PVP não definida";

            // With no selection, the ?. operator makes the ToString result null, so the field
            // counts as missing. The placeholder item is caught by the slash test below.
            if (string.IsNullOrEmpty(cmbDocEncomenda.SelectedItem?.ToString()))
                erros += Environment.NewLine + "Documento de Encomenda não definido";
            else
            {
                ItemComboBox ItemSelecDoc = (ItemComboBox)cmbDocEncomenda.SelectedItem;

                if (ItemSelecDoc.Value.IndexOf("/") == -1)
                {
                    erros += Environment.NewLine + "Documento de Encomenda não definido";
                }
            }

            return erros;

        }

        private void BtnFechar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmConfigWordpress_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Invalid fields set e.Cancel, so the window stays open until they are fixed. Valid fields
        /// are saved on every close.
        /// </summary>
        private void FrmConfigWordpress_FormClosing(object sender, FormClosingEventArgs e)
        {
            string erros = ValidaCampos();
            if (string.IsNullOrEmpty(erros))
            {
                Gravar();
            }
            else
            {
                LblErro.Text = erros;
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gravar carries DialogResult.Cancel and is the form's CancelButton, so Esc also clicks
        /// it. When the form is shown modally, a click also starts closing, which runs
        /// FrmConfigWordpress_FormClosing. The URL and secret are capped at 48 characters and the
        /// key at 50.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfigWordpress));
            this.label1 = new System.Windows.Forms.Label();
            this.TxtSiteURL = new System.Windows.Forms.TextBox();
            this.TxtWooCommerceKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.TxtWooCommerceSecret = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.BtnGravar = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.LblErro = new System.Windows.Forms.Label();
            this.TxtLoginWordPress = new System.Windows.Forms.TextBox();
            this.TxtPasswordWordPress = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.TxtTabelaPVP = new System.Windows.Forms.TextBox();
            this.TxtTabelaPVPPromocao = new System.Windows.Forms.TextBox();
            this.ChkUtilizaIdiomas = new System.Windows.Forms.CheckBox();
            this.ChkIntegraStocks = new System.Windows.Forms.CheckBox();
            this.ChkIntegraTaxasIva = new System.Windows.Forms.CheckBox();
            this.LblCDU_ID = new System.Windows.Forms.Label();
            this.cmbDocEncomenda = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "URL do Site:";
            // 
            // TxtSiteURL
            // 
            this.TxtSiteURL.Location = new System.Drawing.Point(182, 50);
            this.TxtSiteURL.MaxLength = 48;
            this.TxtSiteURL.Name = "TxtSiteURL";
            this.TxtSiteURL.Size = new System.Drawing.Size(241, 20);
            this.TxtSiteURL.TabIndex = 1;
            // 
            // TxtWooCommerceKey
            // 
            this.TxtWooCommerceKey.Location = new System.Drawing.Point(182, 79);
            this.TxtWooCommerceKey.MaxLength = 50;
            this.TxtWooCommerceKey.Name = "TxtWooCommerceKey";
            this.TxtWooCommerceKey.Size = new System.Drawing.Size(241, 20);
            this.TxtWooCommerceKey.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "WooCommerceKey:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 199);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Tabela PVP:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(100, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(242, 24);
            this.label4.TabIndex = 24;
            this.label4.Text = "Configuração WordPress";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 228);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Tabela PVP Promoção:";
            // 
            // TxtWooCommerceSecret
            // 
            this.TxtWooCommerceSecret.Location = new System.Drawing.Point(182, 108);
            this.TxtWooCommerceSecret.MaxLength = 48;
            this.TxtWooCommerceSecret.Name = "TxtWooCommerceSecret";
            this.TxtWooCommerceSecret.Size = new System.Drawing.Size(241, 20);
            this.TxtWooCommerceSecret.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(25, 112);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(114, 13);
            this.label8.TabIndex = 31;
            this.label8.Text = "WooCommerceSecret:";
            // 
            // BtnGravar
            // 
            this.BtnGravar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnGravar.Location = new System.Drawing.Point(301, 382);
            this.BtnGravar.Name = "BtnGravar";
            this.BtnGravar.Size = new System.Drawing.Size(122, 34);
            this.BtnGravar.TabIndex = 20;
            this.BtnGravar.Text = "Gravar";
            this.BtnGravar.UseVisualStyleBackColor = true;
            this.BtnGravar.Click += new System.EventHandler(this.BtnGravar_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(25, 141);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Login WordPress:";
            // 
            // LblErro
            // 
            this.LblErro.AutoSize = true;
            this.LblErro.ForeColor = System.Drawing.Color.Red;
            this.LblErro.Location = new System.Drawing.Point(27, 338);
            this.LblErro.Name = "LblErro";
            this.LblErro.Size = new System.Drawing.Size(0, 13);
            this.LblErro.TabIndex = 38;
            // 
            // TxtLoginWordPress
            // 
            this.TxtLoginWordPress.Location = new System.Drawing.Point(182, 137);
            this.TxtLoginWordPress.Name = "TxtLoginWordPress";
            this.TxtLoginWordPress.Size = new System.Drawing.Size(241, 20);
            this.TxtLoginWordPress.TabIndex = 4;
            // 
            // TxtPasswordWordPress
            // 
            this.TxtPasswordWordPress.Location = new System.Drawing.Point(182, 166);
            this.TxtPasswordWordPress.Name = "TxtPasswordWordPress";
            this.TxtPasswordWordPress.PasswordChar = '*';
            this.TxtPasswordWordPress.Size = new System.Drawing.Size(241, 20);
            this.TxtPasswordWordPress.TabIndex = 39;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(25, 170);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(111, 13);
            this.label11.TabIndex = 40;
            this.label11.Text = "Password WordPress:";
            // 
            // TxtTabelaPVP
            // 
            this.TxtTabelaPVP.Location = new System.Drawing.Point(182, 195);
            this.TxtTabelaPVP.Name = "TxtTabelaPVP";
            this.TxtTabelaPVP.Size = new System.Drawing.Size(241, 20);
            this.TxtTabelaPVP.TabIndex = 41;
            this.TxtTabelaPVP.Text = "PVP1";
            // 
            // TxtTabelaPVPPromocao
            // 
            this.TxtTabelaPVPPromocao.Location = new System.Drawing.Point(182, 224);
            this.TxtTabelaPVPPromocao.Name = "TxtTabelaPVPPromocao";
            this.TxtTabelaPVPPromocao.Size = new System.Drawing.Size(241, 20);
            this.TxtTabelaPVPPromocao.TabIndex = 42;
            this.TxtTabelaPVPPromocao.Text = "PVP2";
            // 
            // ChkUtilizaIdiomas
            // 
            this.ChkUtilizaIdiomas.AutoSize = true;
            this.ChkUtilizaIdiomas.Location = new System.Drawing.Point(28, 301);
            this.ChkUtilizaIdiomas.Name = "ChkUtilizaIdiomas";
            this.ChkUtilizaIdiomas.Size = new System.Drawing.Size(93, 17);
            this.ChkUtilizaIdiomas.TabIndex = 43;
            this.ChkUtilizaIdiomas.Text = "Utiliza Idiomas";
            this.ChkUtilizaIdiomas.UseVisualStyleBackColor = true;
            // 
            // ChkIntegraStocks
            // 
            this.ChkIntegraStocks.AutoSize = true;
            this.ChkIntegraStocks.Location = new System.Drawing.Point(162, 301);
            this.ChkIntegraStocks.Name = "ChkIntegraStocks";
            this.ChkIntegraStocks.Size = new System.Drawing.Size(95, 17);
            this.ChkIntegraStocks.TabIndex = 44;
            this.ChkIntegraStocks.Text = "Integra Stocks";
            this.ChkIntegraStocks.UseVisualStyleBackColor = true;
            // 
            // ChkIntegraTaxasIva
            // 
            this.ChkIntegraTaxasIva.AutoSize = true;
            this.ChkIntegraTaxasIva.Location = new System.Drawing.Point(298, 301);
            this.ChkIntegraTaxasIva.Name = "ChkIntegraTaxasIva";
            this.ChkIntegraTaxasIva.Size = new System.Drawing.Size(124, 17);
            this.ChkIntegraTaxasIva.TabIndex = 45;
            this.ChkIntegraTaxasIva.Text = "Integra Taxas de Iva";
            this.ChkIntegraTaxasIva.UseVisualStyleBackColor = true;
            // 
            // LblCDU_ID
            // 
            this.LblCDU_ID.AutoSize = true;
            this.LblCDU_ID.Location = new System.Drawing.Point(25, 12);
            this.LblCDU_ID.Name = "LblCDU_ID";
            this.LblCDU_ID.Size = new System.Drawing.Size(0, 13);
            this.LblCDU_ID.TabIndex = 46;
            this.LblCDU_ID.Visible = false;
            // 
            // cmbDocEncomenda
            // 
            this.cmbDocEncomenda.FormattingEnabled = true;
            this.cmbDocEncomenda.Location = new System.Drawing.Point(182, 253);
            this.cmbDocEncomenda.Name = "cmbDocEncomenda";
            this.cmbDocEncomenda.Size = new System.Drawing.Size(241, 21);
            this.cmbDocEncomenda.TabIndex = 47;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 257);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(140, 13);
            this.label6.TabIndex = 48;
            this.label6.Text = "Documento de Encomenda:";
            // 
            // FrmConfigWordpress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnGravar;
            this.ClientSize = new System.Drawing.Size(443, 444);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbDocEncomenda);
            this.Controls.Add(this.LblCDU_ID);
            this.Controls.Add(this.ChkIntegraTaxasIva);
            this.Controls.Add(this.ChkIntegraStocks);
            this.Controls.Add(this.ChkUtilizaIdiomas);
            this.Controls.Add(this.TxtTabelaPVPPromocao);
            this.Controls.Add(this.TxtTabelaPVP);
            this.Controls.Add(this.TxtPasswordWordPress);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.TxtLoginWordPress);
            this.Controls.Add(this.LblErro);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.BtnGravar);
            this.Controls.Add(this.TxtWooCommerceSecret);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtWooCommerceKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtSiteURL);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigWordpress";
            this.Text = "Melribex - Configuração WordPress";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmConfigWordpress_FormClosing);
            this.Load += new System.EventHandler(this.FrmConfigWordpress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// ToString returns Name, so the combo shows the description while Value keeps the
        /// "Documento/Serie" code used for matching and saving.
        /// </summary>
        private class ItemComboBox
        {
            public string Name;
            public string Value;

            public ItemComboBox(string name, string value)
            {
                this.Name = name;
                this.Value = value;
            }

            public override string ToString()
            {
                return this.Name;
            }
        }

        
    }
}
