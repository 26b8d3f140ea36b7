namespace Drarotro.Wordpress.Extensibility
{
    partial class FrmIntegrateIntranet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmIntegrateIntranet));
            this.TxtLog = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.BtnFornecedores = new System.Windows.Forms.Button();
            this.GrpFornecedores = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbFornecedor = new System.Windows.Forms.ComboBox();
            this.BtnFornecedoresICP = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbArmazem = new System.Windows.Forms.ComboBox();
            this.lblDocCredito = new System.Windows.Forms.Label();
            this.cmbDocCredito = new System.Windows.Forms.ComboBox();
            this.lblDocFatura = new System.Windows.Forms.Label();
            this.cmbDocFatura = new System.Windows.Forms.ComboBox();
            this.chkLogCompleto = new System.Windows.Forms.CheckBox();
            this.btnLimparLog = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbDocCompra = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbDocTransf = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbDocInterno = new System.Windows.Forms.ComboBox();
            this.BtnEncomendas = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.BtnCriarProdutos = new System.Windows.Forms.Button();
            this.LblVersao = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbDocVendaGuia = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbDocVenda = new System.Windows.Forms.ComboBox();
            this.BtnEncomendasInternet = new System.Windows.Forms.Button();
            this.chkApresentaDetalhes = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.GrpFornecedores.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtLog
            // 
            this.TxtLog.Location = new System.Drawing.Point(13, 310);
            this.TxtLog.Multiline = true;
            this.TxtLog.Name = "TxtLog";
            this.TxtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TxtLog.Size = new System.Drawing.Size(1012, 227);
            this.TxtLog.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 290);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Log";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(374, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(183, 24);
            this.label2.TabIndex = 14;
            this.label2.Text = "Integração Intranet";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Drarotro.Wordpress.Extensibility.Properties.Resources.Melribex_XS;
            this.pictureBox1.Location = new System.Drawing.Point(13, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 21);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // BtnFornecedores
            // 
            this.BtnFornecedores.Location = new System.Drawing.Point(245, 143);
            this.BtnFornecedores.Name = "BtnFornecedores";
            this.BtnFornecedores.Size = new System.Drawing.Size(185, 33);
            this.BtnFornecedores.TabIndex = 16;
            this.BtnFornecedores.Text = "Descarregar e Criar Documentos";
            this.BtnFornecedores.UseVisualStyleBackColor = true;
            this.BtnFornecedores.Click += new System.EventHandler(this.BtnFornecedores_Click);
            // 
            // GrpFornecedores
            // 
            this.GrpFornecedores.Controls.Add(this.label7);
            this.GrpFornecedores.Controls.Add(this.cmbFornecedor);
            this.GrpFornecedores.Controls.Add(this.BtnFornecedoresICP);
            this.GrpFornecedores.Controls.Add(this.label3);
            this.GrpFornecedores.Controls.Add(this.cmbArmazem);
            this.GrpFornecedores.Controls.Add(this.lblDocCredito);
            this.GrpFornecedores.Controls.Add(this.cmbDocCredito);
            this.GrpFornecedores.Controls.Add(this.lblDocFatura);
            this.GrpFornecedores.Controls.Add(this.cmbDocFatura);
            this.GrpFornecedores.Controls.Add(this.BtnFornecedores);
            this.GrpFornecedores.Location = new System.Drawing.Point(19, 39);
            this.GrpFornecedores.Name = "GrpFornecedores";
            this.GrpFornecedores.Size = new System.Drawing.Size(448, 237);
            this.GrpFornecedores.TabIndex = 17;
            this.GrpFornecedores.TabStop = false;
            this.GrpFornecedores.Text = "Documentos de Fornecedores";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(307, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 25;
            this.label7.Text = "Fornecedor";
            // 
            // cmbFornecedor
            // 
            this.cmbFornecedor.FormattingEnabled = true;
            this.cmbFornecedor.Location = new System.Drawing.Point(245, 94);
            this.cmbFornecedor.Name = "cmbFornecedor";
            this.cmbFornecedor.Size = new System.Drawing.Size(185, 21);
            this.cmbFornecedor.TabIndex = 24;
            // 
            // BtnFornecedoresICP
            // 
            this.BtnFornecedoresICP.Location = new System.Drawing.Point(23, 143);
            this.BtnFornecedoresICP.Name = "BtnFornecedoresICP";
            this.BtnFornecedoresICP.Size = new System.Drawing.Size(184, 33);
            this.BtnFornecedoresICP.TabIndex = 23;
            this.BtnFornecedoresICP.Text = "Criar Documentos ICP";
            this.BtnFornecedoresICP.UseVisualStyleBackColor = true;
            this.BtnFornecedoresICP.Click += new System.EventHandler(this.BtnFornecedoresICP_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(307, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Armazém";
            // 
            // cmbArmazem
            // 
            this.cmbArmazem.FormattingEnabled = true;
            this.cmbArmazem.Location = new System.Drawing.Point(247, 40);
            this.cmbArmazem.Name = "cmbArmazem";
            this.cmbArmazem.Size = new System.Drawing.Size(182, 21);
            this.cmbArmazem.TabIndex = 21;
            // 
            // lblDocCredito
            // 
            this.lblDocCredito.AutoSize = true;
            this.lblDocCredito.Location = new System.Drawing.Point(68, 74);
            this.lblDocCredito.Name = "lblDocCredito";
            this.lblDocCredito.Size = new System.Drawing.Size(92, 13);
            this.lblDocCredito.TabIndex = 20;
            this.lblDocCredito.Text = "Doc. Nota Crédito";
            // 
            // cmbDocCredito
            // 
            this.cmbDocCredito.FormattingEnabled = true;
            this.cmbDocCredito.Location = new System.Drawing.Point(22, 95);
            this.cmbDocCredito.Name = "cmbDocCredito";
            this.cmbDocCredito.Size = new System.Drawing.Size(185, 21);
            this.cmbDocCredito.TabIndex = 19;
            // 
            // lblDocFatura
            // 
            this.lblDocFatura.AutoSize = true;
            this.lblDocFatura.Location = new System.Drawing.Point(83, 20);
            this.lblDocFatura.Name = "lblDocFatura";
            this.lblDocFatura.Size = new System.Drawing.Size(63, 13);
            this.lblDocFatura.TabIndex = 18;
            this.lblDocFatura.Text = "Doc. Fatura";
            // 
            // cmbDocFatura
            // 
            this.cmbDocFatura.FormattingEnabled = true;
            this.cmbDocFatura.Location = new System.Drawing.Point(23, 40);
            this.cmbDocFatura.Name = "cmbDocFatura";
            this.cmbDocFatura.Size = new System.Drawing.Size(182, 21);
            this.cmbDocFatura.TabIndex = 17;
            // 
            // chkLogCompleto
            // 
            this.chkLogCompleto.AutoSize = true;
            this.chkLogCompleto.Checked = true;
            this.chkLogCompleto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLogCompleto.Location = new System.Drawing.Point(707, 284);
            this.chkLogCompleto.Name = "chkLogCompleto";
            this.chkLogCompleto.Size = new System.Drawing.Size(91, 17);
            this.chkLogCompleto.TabIndex = 12;
            this.chkLogCompleto.Text = "Log Completo";
            this.chkLogCompleto.UseVisualStyleBackColor = true;
            this.chkLogCompleto.Visible = false;
            // 
            // btnLimparLog
            // 
            this.btnLimparLog.Location = new System.Drawing.Point(949, 281);
            this.btnLimparLog.Name = "btnLimparLog";
            this.btnLimparLog.Size = new System.Drawing.Size(75, 23);
            this.btnLimparLog.TabIndex = 22;
            this.btnLimparLog.Text = "Limpar Log";
            this.btnLimparLog.UseVisualStyleBackColor = true;
            this.btnLimparLog.Click += new System.EventHandler(this.btnLimparLog_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cmbDocCompra);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbDocTransf);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbDocInterno);
            this.groupBox1.Controls.Add(this.BtnEncomendas);
            this.groupBox1.Location = new System.Drawing.Point(484, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(233, 237);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Encomendas das Lojas";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(78, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Doc. Compra";
            // 
            // cmbDocCompra
            // 
            this.cmbDocCompra.FormattingEnabled = true;
            this.cmbDocCompra.Location = new System.Drawing.Point(21, 150);
            this.cmbDocCompra.Name = "cmbDocCompra";
            this.cmbDocCompra.Size = new System.Drawing.Size(182, 21);
            this.cmbDocCompra.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(63, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Doc. Transferência";
            // 
            // cmbDocTransf
            // 
            this.cmbDocTransf.FormattingEnabled = true;
            this.cmbDocTransf.Location = new System.Drawing.Point(21, 96);
            this.cmbDocTransf.Name = "cmbDocTransf";
            this.cmbDocTransf.Size = new System.Drawing.Size(182, 21);
            this.cmbDocTransf.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(79, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Doc. Interno";
            // 
            // cmbDocInterno
            // 
            this.cmbDocInterno.FormattingEnabled = true;
            this.cmbDocInterno.Location = new System.Drawing.Point(21, 40);
            this.cmbDocInterno.Name = "cmbDocInterno";
            this.cmbDocInterno.Size = new System.Drawing.Size(182, 21);
            this.cmbDocInterno.TabIndex = 17;
            // 
            // BtnEncomendas
            // 
            this.BtnEncomendas.Location = new System.Drawing.Point(6, 181);
            this.BtnEncomendas.Name = "BtnEncomendas";
            this.BtnEncomendas.Size = new System.Drawing.Size(208, 33);
            this.BtnEncomendas.TabIndex = 16;
            this.BtnEncomendas.Text = "Descarregar e Criar Documentos";
            this.BtnEncomendas.UseVisualStyleBackColor = true;
            this.BtnEncomendas.Click += new System.EventHandler(this.BtnEncomendas_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.BtnCriarProdutos);
            this.groupBox2.Location = new System.Drawing.Point(732, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(195, 61);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Operações";
            // 
            // BtnCriarProdutos
            // 
            this.BtnCriarProdutos.Location = new System.Drawing.Point(18, 17);
            this.BtnCriarProdutos.Name = "BtnCriarProdutos";
            this.BtnCriarProdutos.Size = new System.Drawing.Size(159, 33);
            this.BtnCriarProdutos.TabIndex = 16;
            this.BtnCriarProdutos.Text = "Criação de Produtos";
            this.BtnCriarProdutos.UseVisualStyleBackColor = true;
            this.BtnCriarProdutos.Click += new System.EventHandler(this.BtnCriarProdutos_Click);
            // 
            // LblVersao
            // 
            this.LblVersao.AutoSize = true;
            this.LblVersao.Dock = System.Windows.Forms.DockStyle.Right;
            this.LblVersao.Location = new System.Drawing.Point(982, 0);
            this.LblVersao.Name = "LblVersao";
            this.LblVersao.Size = new System.Drawing.Size(54, 13);
            this.LblVersao.TabIndex = 24;
            this.LblVersao.Text = "LblVersao";
            this.LblVersao.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.cmbDocVendaGuia);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cmbDocVenda);
            this.groupBox3.Controls.Add(this.BtnEncomendasInternet);
            this.groupBox3.Location = new System.Drawing.Point(732, 106);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(195, 170);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Encomendas Internet";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(50, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(95, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "Doc. Venda (Guia)";
            // 
            // cmbDocVendaGuia
            // 
            this.cmbDocVendaGuia.FormattingEnabled = true;
            this.cmbDocVendaGuia.Location = new System.Drawing.Point(6, 93);
            this.cmbDocVendaGuia.Name = "cmbDocVendaGuia";
            this.cmbDocVendaGuia.Size = new System.Drawing.Size(182, 21);
            this.cmbDocVendaGuia.TabIndex = 26;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(65, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Doc. Venda";
            // 
            // cmbDocVenda
            // 
            this.cmbDocVenda.FormattingEnabled = true;
            this.cmbDocVenda.Location = new System.Drawing.Point(6, 43);
            this.cmbDocVenda.Name = "cmbDocVenda";
            this.cmbDocVenda.Size = new System.Drawing.Size(182, 21);
            this.cmbDocVenda.TabIndex = 24;
            // 
            // BtnEncomendasInternet
            // 
            this.BtnEncomendasInternet.Location = new System.Drawing.Point(6, 130);
            this.BtnEncomendasInternet.Name = "BtnEncomendasInternet";
            this.BtnEncomendasInternet.Size = new System.Drawing.Size(183, 33);
            this.BtnEncomendasInternet.TabIndex = 23;
            this.BtnEncomendasInternet.Text = "Descarregar e Criar Documentos";
            this.BtnEncomendasInternet.UseVisualStyleBackColor = true;
            this.BtnEncomendasInternet.Click += new System.EventHandler(this.BtnEncomendasInternet_Click);
            // 
            // chkApresentaDetalhes
            // 
            this.chkApresentaDetalhes.AutoSize = true;
            this.chkApresentaDetalhes.Location = new System.Drawing.Point(821, 284);
            this.chkApresentaDetalhes.Name = "chkApresentaDetalhes";
            this.chkApresentaDetalhes.Size = new System.Drawing.Size(122, 17);
            this.chkApresentaDetalhes.TabIndex = 25;
            this.chkApresentaDetalhes.Text = "Apresentar Detalhes";
            this.chkApresentaDetalhes.UseVisualStyleBackColor = true;
            // 
            // FrmIntegrateIntranet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 548);
            this.Controls.Add(this.chkApresentaDetalhes);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.LblVersao);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnLimparLog);
            this.Controls.Add(this.GrpFornecedores);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkLogCompleto);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtLog);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmIntegrateIntranet";
            this.Text = "Melribex - Integração Intranet";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.GrpFornecedores.ResumeLayout(false);
            this.GrpFornecedores.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TxtLog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button BtnFornecedores;
        private System.Windows.Forms.GroupBox GrpFornecedores;
        private System.Windows.Forms.Label lblDocCredito;
        private System.Windows.Forms.ComboBox cmbDocCredito;
        private System.Windows.Forms.Label lblDocFatura;
        private System.Windows.Forms.ComboBox cmbDocFatura;
        private System.Windows.Forms.CheckBox chkLogCompleto;
        private System.Windows.Forms.Button btnLimparLog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbArmazem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbDocInterno;
        private System.Windows.Forms.Button BtnEncomendas;
        private System.Windows.Forms.Button BtnFornecedoresICP;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbDocCompra;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbDocTransf;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbFornecedor;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button BtnCriarProdutos;
        private System.Windows.Forms.Label LblVersao;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbDocVenda;
        private System.Windows.Forms.Button BtnEncomendasInternet;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbDocVendaGuia;
        private System.Windows.Forms.CheckBox chkApresentaDetalhes;
    }
}
