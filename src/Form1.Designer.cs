namespace appSignFastClientCSharp
{
    partial class Form1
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
            this.btnFirmar = new System.Windows.Forms.Button();
            this.txtHashFirmado = new System.Windows.Forms.TextBox();
            this.btnGenerarEncodedCertificado = new System.Windows.Forms.Button();
            this.btnValidacionCrl = new System.Windows.Forms.Button();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.btnValidarTsl = new System.Windows.Forms.Button();
            this.btnValidacionCertificado = new System.Windows.Forms.Button();
            this.btnValidarNoRepudio = new System.Windows.Forms.Button();
            this.btnDatosCertificado = new System.Windows.Forms.Button();
            this.btnIndecopi2017 = new System.Windows.Forms.Button();
            this.lstViewCertificados = new System.Windows.Forms.ListView();
            this.btnValidarCRLStoreCertification = new System.Windows.Forms.Button();
            this.btnValidarTSLCertificadosStore = new System.Windows.Forms.Button();
            this.btnValidarIndecopi2017WindowStore = new System.Windows.Forms.Button();
            this.btnFirmarWindowStore = new System.Windows.Forms.Button();
            this.btnFirmarCryptoApi = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnFirmar
            // 
            this.btnFirmar.Location = new System.Drawing.Point(568, 40);
            this.btnFirmar.Name = "btnFirmar";
            this.btnFirmar.Size = new System.Drawing.Size(156, 23);
            this.btnFirmar.TabIndex = 0;
            this.btnFirmar.Text = "Firmar";
            this.btnFirmar.UseVisualStyleBackColor = true;
            this.btnFirmar.Click += new System.EventHandler(this.btnFirmar_Click);
            // 
            // txtHashFirmado
            // 
            this.txtHashFirmado.Location = new System.Drawing.Point(380, 14);
            this.txtHashFirmado.Name = "txtHashFirmado";
            this.txtHashFirmado.Size = new System.Drawing.Size(344, 20);
            this.txtHashFirmado.TabIndex = 1;
            // 
            // btnGenerarEncodedCertificado
            // 
            this.btnGenerarEncodedCertificado.Location = new System.Drawing.Point(379, 40);
            this.btnGenerarEncodedCertificado.Name = "btnGenerarEncodedCertificado";
            this.btnGenerarEncodedCertificado.Size = new System.Drawing.Size(165, 23);
            this.btnGenerarEncodedCertificado.TabIndex = 2;
            this.btnGenerarEncodedCertificado.Text = "Generar encoded certificado";
            this.btnGenerarEncodedCertificado.UseVisualStyleBackColor = true;
            this.btnGenerarEncodedCertificado.Click += new System.EventHandler(this.btnGenerarEncodedCertificado_Click);
            // 
            // btnValidacionCrl
            // 
            this.btnValidacionCrl.Location = new System.Drawing.Point(389, 120);
            this.btnValidacionCrl.Name = "btnValidacionCrl";
            this.btnValidacionCrl.Size = new System.Drawing.Size(60, 39);
            this.btnValidacionCrl.TabIndex = 3;
            this.btnValidacionCrl.Text = "Validar CRL";
            this.btnValidacionCrl.UseVisualStyleBackColor = true;
            this.btnValidacionCrl.Click += new System.EventHandler(this.btnValidacionCrl_Click);
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(389, 94);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(335, 20);
            this.txtUrl.TabIndex = 4;
            // 
            // btnValidarTsl
            // 
            this.btnValidarTsl.Location = new System.Drawing.Point(448, 120);
            this.btnValidarTsl.Name = "btnValidarTsl";
            this.btnValidarTsl.Size = new System.Drawing.Size(56, 39);
            this.btnValidarTsl.TabIndex = 5;
            this.btnValidarTsl.Text = "Validar TSL";
            this.btnValidarTsl.UseVisualStyleBackColor = true;
            this.btnValidarTsl.Click += new System.EventHandler(this.btnValidarTsl_Click);
            // 
            // btnValidacionCertificado
            // 
            this.btnValidacionCertificado.Location = new System.Drawing.Point(503, 120);
            this.btnValidacionCertificado.Name = "btnValidacionCertificado";
            this.btnValidacionCertificado.Size = new System.Drawing.Size(100, 39);
            this.btnValidacionCertificado.TabIndex = 6;
            this.btnValidacionCertificado.Text = "Validar Expiracion Certificado";
            this.btnValidacionCertificado.UseVisualStyleBackColor = true;
            this.btnValidacionCertificado.Click += new System.EventHandler(this.btnValidacionCertificado_Click);
            // 
            // btnValidarNoRepudio
            // 
            this.btnValidarNoRepudio.Location = new System.Drawing.Point(602, 120);
            this.btnValidarNoRepudio.Name = "btnValidarNoRepudio";
            this.btnValidarNoRepudio.Size = new System.Drawing.Size(65, 39);
            this.btnValidarNoRepudio.TabIndex = 7;
            this.btnValidarNoRepudio.Text = "Validar No Repudio";
            this.btnValidarNoRepudio.UseVisualStyleBackColor = true;
            this.btnValidarNoRepudio.Click += new System.EventHandler(this.btnValidarNoRepudio_Click);
            // 
            // btnDatosCertificado
            // 
            this.btnDatosCertificado.Location = new System.Drawing.Point(669, 120);
            this.btnDatosCertificado.Name = "btnDatosCertificado";
            this.btnDatosCertificado.Size = new System.Drawing.Size(55, 39);
            this.btnDatosCertificado.TabIndex = 8;
            this.btnDatosCertificado.Text = "Datos Cert.";
            this.btnDatosCertificado.UseVisualStyleBackColor = true;
            this.btnDatosCertificado.Click += new System.EventHandler(this.btnDatosCertificado_Click);
            // 
            // btnIndecopi2017
            // 
            this.btnIndecopi2017.Location = new System.Drawing.Point(389, 165);
            this.btnIndecopi2017.Name = "btnIndecopi2017";
            this.btnIndecopi2017.Size = new System.Drawing.Size(335, 35);
            this.btnIndecopi2017.TabIndex = 9;
            this.btnIndecopi2017.Text = "Validar Indecopi 2017";
            this.btnIndecopi2017.UseVisualStyleBackColor = true;
            this.btnIndecopi2017.Click += new System.EventHandler(this.btnIndecopi2017_Click);
            // 
            // lstViewCertificados
            // 
            this.lstViewCertificados.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstViewCertificados.FullRowSelect = true;
            this.lstViewCertificados.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstViewCertificados.HideSelection = false;
            this.lstViewCertificados.Location = new System.Drawing.Point(12, 12);
            this.lstViewCertificados.Name = "lstViewCertificados";
            this.lstViewCertificados.Size = new System.Drawing.Size(343, 208);
            this.lstViewCertificados.TabIndex = 10;
            this.lstViewCertificados.UseCompatibleStateImageBehavior = false;
            this.lstViewCertificados.View = System.Windows.Forms.View.Details;
            this.lstViewCertificados.Click += new System.EventHandler(this.lstViewCertificados_Click);
            // 
            // btnValidarCRLStoreCertification
            // 
            this.btnValidarCRLStoreCertification.Location = new System.Drawing.Point(12, 226);
            this.btnValidarCRLStoreCertification.Name = "btnValidarCRLStoreCertification";
            this.btnValidarCRLStoreCertification.Size = new System.Drawing.Size(56, 36);
            this.btnValidarCRLStoreCertification.TabIndex = 11;
            this.btnValidarCRLStoreCertification.Text = "Validar CRL";
            this.btnValidarCRLStoreCertification.UseVisualStyleBackColor = true;
            this.btnValidarCRLStoreCertification.Click += new System.EventHandler(this.btnValidarCRLStoreCertification_Click);
            // 
            // btnValidarTSLCertificadosStore
            // 
            this.btnValidarTSLCertificadosStore.Location = new System.Drawing.Point(74, 226);
            this.btnValidarTSLCertificadosStore.Name = "btnValidarTSLCertificadosStore";
            this.btnValidarTSLCertificadosStore.Size = new System.Drawing.Size(54, 36);
            this.btnValidarTSLCertificadosStore.TabIndex = 12;
            this.btnValidarTSLCertificadosStore.Text = "Validar TSL";
            this.btnValidarTSLCertificadosStore.UseVisualStyleBackColor = true;
            this.btnValidarTSLCertificadosStore.Click += new System.EventHandler(this.btnValidarTSLCertificadosStore_Click);
            // 
            // btnValidarIndecopi2017WindowStore
            // 
            this.btnValidarIndecopi2017WindowStore.Location = new System.Drawing.Point(134, 226);
            this.btnValidarIndecopi2017WindowStore.Name = "btnValidarIndecopi2017WindowStore";
            this.btnValidarIndecopi2017WindowStore.Size = new System.Drawing.Size(86, 35);
            this.btnValidarIndecopi2017WindowStore.TabIndex = 13;
            this.btnValidarIndecopi2017WindowStore.Text = "Validar Indecopi 2017";
            this.btnValidarIndecopi2017WindowStore.UseVisualStyleBackColor = true;
            this.btnValidarIndecopi2017WindowStore.Click += new System.EventHandler(this.btnValidarIndecopi2017WindowStore_Click);
            // 
            // btnFirmarWindowStore
            // 
            this.btnFirmarWindowStore.Location = new System.Drawing.Point(226, 226);
            this.btnFirmarWindowStore.Name = "btnFirmarWindowStore";
            this.btnFirmarWindowStore.Size = new System.Drawing.Size(57, 35);
            this.btnFirmarWindowStore.TabIndex = 14;
            this.btnFirmarWindowStore.Text = "Firmar";
            this.btnFirmarWindowStore.UseVisualStyleBackColor = true;
            this.btnFirmarWindowStore.Click += new System.EventHandler(this.btnFirmarWindowStore_Click);
            // 
            // btnFirmarCryptoApi
            // 
            this.btnFirmarCryptoApi.Location = new System.Drawing.Point(289, 226);
            this.btnFirmarCryptoApi.Name = "btnFirmarCryptoApi";
            this.btnFirmarCryptoApi.Size = new System.Drawing.Size(66, 35);
            this.btnFirmarCryptoApi.TabIndex = 15;
            this.btnFirmarCryptoApi.Text = "Firmar CryptoApi";
            this.btnFirmarCryptoApi.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 282);
            this.Controls.Add(this.btnFirmarCryptoApi);
            this.Controls.Add(this.btnFirmarWindowStore);
            this.Controls.Add(this.btnValidarIndecopi2017WindowStore);
            this.Controls.Add(this.btnValidarTSLCertificadosStore);
            this.Controls.Add(this.btnValidarCRLStoreCertification);
            this.Controls.Add(this.lstViewCertificados);
            this.Controls.Add(this.btnIndecopi2017);
            this.Controls.Add(this.btnDatosCertificado);
            this.Controls.Add(this.btnValidarNoRepudio);
            this.Controls.Add(this.btnValidacionCertificado);
            this.Controls.Add(this.btnValidarTsl);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.btnValidacionCrl);
            this.Controls.Add(this.btnGenerarEncodedCertificado);
            this.Controls.Add(this.txtHashFirmado);
            this.Controls.Add(this.btnFirmar);
            this.Name = "Form1";
            this.Text = "Firma Digital";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnFirmar;
        private System.Windows.Forms.TextBox txtHashFirmado;
        private System.Windows.Forms.Button btnGenerarEncodedCertificado;
        private System.Windows.Forms.Button btnValidacionCrl;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Button btnValidarTsl;
        private System.Windows.Forms.Button btnValidacionCertificado;
        private System.Windows.Forms.Button btnValidarNoRepudio;
        private System.Windows.Forms.Button btnDatosCertificado;
        private System.Windows.Forms.Button btnIndecopi2017;
        private System.Windows.Forms.ListView lstViewCertificados;
        private System.Windows.Forms.Button btnValidarCRLStoreCertification;
        private System.Windows.Forms.Button btnValidarTSLCertificadosStore;
        private System.Windows.Forms.Button btnValidarIndecopi2017WindowStore;
        private System.Windows.Forms.Button btnFirmarWindowStore;
        private System.Windows.Forms.Button btnFirmarCryptoApi;
    }
}
