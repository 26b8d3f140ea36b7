/*
 * A dialog that adds one article to the ERP. The user types a code and a description, then presses
 * Gravar or Enter, since Gravar is the AcceptButton. The handler checks that the code is not blank
 * and not already in the ERP, then writes a new article with only those two values through the
 * engine given to the constructor. Errors show in red; on success the message turns green and both
 * boxes are cleared so the next article can be typed.
 */
using System;
using System.Windows.Forms;
using ErpBS100;
using StdPlatBS100;
using BasBE100;

namespace Drarotro.Wordpress.Extensibility
{
    /// <summary>
    /// Criação de Produtos: grava no ERP um artigo novo com o código e a descrição indicados.
    /// </summary>
    public class FrmNewSKU : Form
    {
        private ErpBS Motor;
        private StdBSInterfPub Plataforma;

        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox TxtArtigo;
        private TextBox TxtDescricao;
        private Button BtnGravar;
        private Label LblMensagem;
        private System.ComponentModel.IContainer components = null;

        public FrmNewSKU(ref ErpBS MotorERP, ref StdBSInterfPub PlataformaERP)
        {
            InitializeComponent();

            Motor = MotorERP;
            Plataforma = PlataformaERP;
        }

        private void BtnGravar_Click(object sender, EventArgs e)
        {
            string strArtigo = TxtArtigo.Text.Trim();

            // Red is set before any check, so every early return and the catch show red; only the
            // success path below switches to green.
            LblMensagem.ForeColor = System.Drawing.Color.Red;

            // The code was trimmed first, so a code of only spaces is also rejected here.
            if (strArtigo.Length == 0)
            {
                LblMensagem.Text = "Código do artigo não definido";
                return;
            }

            try
            {
                // An existing code is reported and stops here instead of being passed to
                // Actualiza.
                if (Motor.Base.Artigos.Existe(strArtigo))
                {
                    LblMensagem.Text = "O artigo '" + strArtigo + "' já existe";
                    return;
                }

                BasBEArtigo objArtigo = new BasBEArtigo();
                objArtigo.Artigo = strArtigo;
                objArtigo.Descricao = TxtDescricao.Text.Trim();

                Motor.Base.Artigos.Actualiza(objArtigo);

                LblMensagem.ForeColor = System.Drawing.Color.Green;
                LblMensagem.Text = "Artigo '" + strArtigo + "' criado com sucesso";
                TxtArtigo.Text = "";
                TxtDescricao.Text = "";
            }
            catch (Exception ex)
            {
                // When the exception wraps another, the inner one's message is the one shown,
                // after passing through Common.TrataErro.
                LblMensagem.Text = "Ocorreu um erro na gravação do artigo - " + Common.TrataErro(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtArtigo = new System.Windows.Forms.TextBox();
            this.TxtDescricao = new System.Windows.Forms.TextBox();
            this.BtnGravar = new System.Windows.Forms.Button();
            this.LblMensagem = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(100, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Criação de Produtos";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Artigo:";
            // 
            // TxtArtigo
            // 
            this.TxtArtigo.Location = new System.Drawing.Point(112, 50);
            this.TxtArtigo.MaxLength = 48;
            this.TxtArtigo.Name = "TxtArtigo";
            this.TxtArtigo.Size = new System.Drawing.Size(160, 20);
            this.TxtArtigo.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Descrição:";
            // 
            // TxtDescricao
            // 
            this.TxtDescricao.Location = new System.Drawing.Point(112, 79);
            this.TxtDescricao.MaxLength = 50;
            this.TxtDescricao.Name = "TxtDescricao";
            this.TxtDescricao.Size = new System.Drawing.Size(280, 20);
            this.TxtDescricao.TabIndex = 4;
            // 
            // LblMensagem
            // 
            this.LblMensagem.AutoSize = true;
            this.LblMensagem.ForeColor = System.Drawing.Color.Red;
            this.LblMensagem.Location = new System.Drawing.Point(25, 115);
            this.LblMensagem.Name = "LblMensagem";
            this.LblMensagem.Size = new System.Drawing.Size(0, 13);
            this.LblMensagem.TabIndex = 5;
            // 
            // BtnGravar
            // 
            this.BtnGravar.Location = new System.Drawing.Point(270, 140);
            this.BtnGravar.Name = "BtnGravar";
            this.BtnGravar.Size = new System.Drawing.Size(122, 34);
            this.BtnGravar.TabIndex = 6;
            this.BtnGravar.Text = "Gravar";
            this.BtnGravar.UseVisualStyleBackColor = true;
            this.BtnGravar.Click += new System.EventHandler(this.BtnGravar_Click);
            // 
            // FrmNewSKU
            // 
            this.AcceptButton = this.BtnGravar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 190);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtArtigo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TxtDescricao);
            this.Controls.Add(this.LblMensagem);
            this.Controls.Add(this.BtnGravar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewSKU";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Criação de Produtos";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
