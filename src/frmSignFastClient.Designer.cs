namespace appSignFastClientCSharp
{
    partial class frmSignFastClient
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSignFastClient));
            this.btnCargarCertificados = new System.Windows.Forms.Button();
            this.dgvListaDocumentos = new System.Windows.Forms.DataGridView();
            this.numeroFila = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nombreDocumento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idDetalleProcesamiento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lstViewCertificados = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCargarDocumentos = new System.Windows.Forms.Button();
            this.btnFirmar = new System.Windows.Forms.Button();
            this.btnConfigurarFirmaHolografica = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnVistaPrevia = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaDocumentos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCargarCertificados
            // 
            this.btnCargarCertificados.Location = new System.Drawing.Point(711, 0);
            this.btnCargarCertificados.Name = "btnCargarCertificados";
            this.btnCargarCertificados.Size = new System.Drawing.Size(140, 32);
            this.btnCargarCertificados.TabIndex = 1;
            this.btnCargarCertificados.Text = "Cargar certificados";
            this.btnCargarCertificados.UseVisualStyleBackColor = true;
            this.btnCargarCertificados.Visible = false;
            this.btnCargarCertificados.Click += new System.EventHandler(this.btnCargarCertificados_Click);
            // 
            // dgvListaDocumentos
            // 
            this.dgvListaDocumentos.AllowUserToAddRows = false;
            this.dgvListaDocumentos.AllowUserToDeleteRows = false;
            this.dgvListaDocumentos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvListaDocumentos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numeroFila,
            this.nombreDocumento,
            this.idDetalleProcesamiento});
            this.dgvListaDocumentos.Location = new System.Drawing.Point(362, 38);
            this.dgvListaDocumentos.MultiSelect = false;
            this.dgvListaDocumentos.Name = "dgvListaDocumentos";
            this.dgvListaDocumentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaDocumentos.Size = new System.Drawing.Size(477, 368);
            this.dgvListaDocumentos.TabIndex = 2;
            this.dgvListaDocumentos.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvListaDocumentos_CellDoubleClick);
            // 
            // numeroFila
            // 
            this.numeroFila.HeaderText = "Nº";
            this.numeroFila.Name = "numeroFila";
            this.numeroFila.ReadOnly = true;
            this.numeroFila.Width = 30;
            // 
            // nombreDocumento
            // 
            this.nombreDocumento.HeaderText = "Nombre Documento";
            this.nombreDocumento.Name = "nombreDocumento";
            this.nombreDocumento.ReadOnly = true;
            this.nombreDocumento.Width = 300;
            // 
            // idDetalleProcesamiento
            // 
            this.idDetalleProcesamiento.HeaderText = "idDetalleProcesamiento";
            this.idDetalleProcesamiento.Name = "idDetalleProcesamiento";
            this.idDetalleProcesamiento.ReadOnly = true;
            this.idDetalleProcesamiento.Visible = false;
            // 
            // lstViewCertificados
            // 
            this.lstViewCertificados.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstViewCertificados.FullRowSelect = true;
            this.lstViewCertificados.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstViewCertificados.HideSelection = false;
            this.lstViewCertificados.LargeImageList = this.imageList1;
            this.lstViewCertificados.Location = new System.Drawing.Point(12, 38);
            this.lstViewCertificados.Name = "lstViewCertificados";
            this.lstViewCertificados.Size = new System.Drawing.Size(343, 274);
            this.lstViewCertificados.SmallImageList = this.imageList1;
            this.lstViewCertificados.TabIndex = 3;
            this.lstViewCertificados.UseCompatibleStateImageBehavior = false;
            this.lstViewCertificados.View = System.Windows.Forms.View.Details;
            this.lstViewCertificados.Click += new System.EventHandler(this.lstViewCertificados_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "certificado-imagen-03.png");
            // 
            // btnCargarDocumentos
            // 
            this.btnCargarDocumentos.Location = new System.Drawing.Point(559, 0);
            this.btnCargarDocumentos.Name = "btnCargarDocumentos";
            this.btnCargarDocumentos.Size = new System.Drawing.Size(154, 32);
            this.btnCargarDocumentos.TabIndex = 4;
            this.btnCargarDocumentos.Text = "Cargar documentos";
            this.btnCargarDocumentos.UseVisualStyleBackColor = true;
            this.btnCargarDocumentos.Visible = false;
            this.btnCargarDocumentos.Click += new System.EventHandler(this.btnCargarDocumentos_Click);
            // 
            // btnFirmar
            // 
            this.btnFirmar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirmar.ForeColor = System.Drawing.Color.White;
            this.btnFirmar.Location = new System.Drawing.Point(589, 412);
            this.btnFirmar.Name = "btnFirmar";
            this.btnFirmar.Size = new System.Drawing.Size(124, 32);
            this.btnFirmar.TabIndex = 5;
            this.btnFirmar.Text = "Firmar";
            this.btnFirmar.UseVisualStyleBackColor = true;
            this.btnFirmar.Click += new System.EventHandler(this.btnFirmar_Click);
            // 
            // btnConfigurarFirmaHolografica
            // 
            this.btnConfigurarFirmaHolografica.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfigurarFirmaHolografica.ForeColor = System.Drawing.Color.White;
            this.btnConfigurarFirmaHolografica.Location = new System.Drawing.Point(670, 12);
            this.btnConfigurarFirmaHolografica.Name = "btnConfigurarFirmaHolografica";
            this.btnConfigurarFirmaHolografica.Size = new System.Drawing.Size(168, 23);
            this.btnConfigurarFirmaHolografica.TabIndex = 6;
            this.btnConfigurarFirmaHolografica.Text = "Configurar firma holográfica";
            this.btnConfigurarFirmaHolografica.UseVisualStyleBackColor = true;
            this.btnConfigurarFirmaHolografica.Click += new System.EventHandler(this.btnConfigurarFirmaHolografica_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(42, 447);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(241, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "desarrollado por Contoso Ltd.";
            // 
            // btnCancelar
            // 
            this.btnCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelar.ForeColor = System.Drawing.Color.White;
            this.btnCancelar.Location = new System.Drawing.Point(718, 412);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(120, 32);
            this.btnCancelar.TabIndex = 10;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::appSignFastClientCSharp.Properties.Resources.listaDocumentos;
            this.pictureBox3.Location = new System.Drawing.Point(362, 12);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(181, 23);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::appSignFastClientCSharp.Properties.Resources.listadecertificados;
            this.pictureBox2.Location = new System.Drawing.Point(12, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(181, 23);
            this.pictureBox2.TabIndex = 11;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::appSignFastClientCSharp.Properties.Resources.logo;
            this.pictureBox1.Location = new System.Drawing.Point(59, 322);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(206, 122);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // btnVistaPrevia
            // 
            this.btnVistaPrevia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVistaPrevia.ForeColor = System.Drawing.Color.White;
            this.btnVistaPrevia.Location = new System.Drawing.Point(589, 12);
            this.btnVistaPrevia.Name = "btnVistaPrevia";
            this.btnVistaPrevia.Size = new System.Drawing.Size(75, 23);
            this.btnVistaPrevia.TabIndex = 13;
            this.btnVistaPrevia.Text = "Vista Previa";
            this.btnVistaPrevia.UseVisualStyleBackColor = true;
            this.btnVistaPrevia.Click += new System.EventHandler(this.btnVistaPrevia_Click);
            // 
            // frmSignFastClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(86)))), ((int)(((byte)(111)))));
            this.ClientSize = new System.Drawing.Size(850, 471);
            this.Controls.Add(this.btnVistaPrevia);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnConfigurarFirmaHolografica);
            this.Controls.Add(this.btnFirmar);
            this.Controls.Add(this.btnCargarDocumentos);
            this.Controls.Add(this.lstViewCertificados);
            this.Controls.Add(this.dgvListaDocumentos);
            this.Controls.Add(this.btnCargarCertificados);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSignFastClient";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SignFastClient";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSignFastClient_FormClosing);
            this.Load += new System.EventHandler(this.frmFirmaMasiva_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaDocumentos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCargarCertificados;
        private System.Windows.Forms.DataGridView dgvListaDocumentos;
        private System.Windows.Forms.ListView lstViewCertificados;
        private System.Windows.Forms.Button btnCargarDocumentos;
        private System.Windows.Forms.Button btnFirmar;
        private System.Windows.Forms.Button btnConfigurarFirmaHolografica;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn numeroFila;
        private System.Windows.Forms.DataGridViewTextBoxColumn nombreDocumento;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDetalleProcesamiento;
        private System.Windows.Forms.Button btnVistaPrevia;
    }
}
