/*
 * Edits a settings object for HTTPS hosting through a modal form. The constructor keeps the result
 * of Clone on the passed settings, Load copies its fields into the controls, and only a passing
 * Save copies the controls back and closes with OK. UpdateUIState alone decides which controls are
 * enabled. It reruns whenever the HTTPS or auto-generate box changes or code sets the certificate
 * path text. Certificate creation, validation and inspection go to SslCertificateManager, and each
 * handler that calls it logs failures through Logger and shows the message rather than letting the
 * exception escape.
 */
using ZensaRo.Api.Log;
using ZensaRo.Option.Classes;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ZensaRo.Option.Forms
{
    using Application = System.Windows.Forms.Application;

    public class SslConfigDialog : Form
    {
        private string _title = "";
        private System.ComponentModel.IContainer components = null;
        private CheckBox chkUseSSL;
        private GroupBox grpSslSettings;
        private Label lblDomainName;
        private TextBox txtDomainName;
        private Label lblHttpsPort;
        private TextBox txtHttpsPort;
        private Label lblCertificatePath;
        private TextBox txtCertificatePath;
        private Button btnBrowseCertificate;
        private Label lblCertificatePassword;
        private TextBox txtCertificatePassword;
        private CheckBox chkAutoGenerateSelfSigned;
        private Button btnGenerateSelfSigned;
        private Button btnValidateCertificate;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// Holds the Clone result from the constructor. btnSave_Click writes the control values
        /// into it, so a caller should read it after the dialog returns OK, when all six fields
        /// match the controls.
        /// </summary>
        public ZensaRo.Option.Classes.SslSettings SslSettings { get; private set; }

        public SslConfigDialog(string title, ZensaRo.Option.Classes.SslSettings settings)
        {
            // InitializeComponent runs before SslSettings is set; this works because the controls
            // are filled later, in the Load handler, not here.
            InitializeComponent();
            _title = title;
            SslSettings = settings.Clone();
            this.Text = title;
        }

        private void SslConfigDialog_Load(object? sender, EventArgs e)
        {
            // Filling the controls on Load lets the values from SslSettings overwrite the designer
            // defaults, such as the port box's initial 443.
            LoadSettings();
        }

        private void LoadSettings()
        {
            chkUseSSL.Checked = SslSettings.UseSSL;
            txtDomainName.Text = SslSettings.DomainName;
            txtHttpsPort.Text = SslSettings.HttpsPort;
            txtCertificatePath.Text = SslSettings.CertificatePath;
            txtCertificatePassword.Text = SslSettings.CertificatePassword;
            chkAutoGenerateSelfSigned.Checked = SslSettings.AutoGenerateSelfSigned;

            // Setting Checked above may already raise the CheckedChanged handlers, but this final
            // call makes the enabled state match only after every field, including the path, is
            // loaded.
            UpdateUIState();
        }

        private void chkUseSSL_CheckedChanged(object? sender, EventArgs e)
        {
            UpdateUIState();
        }

        /// <summary>
        /// Derives enabled state from the current control values and stores nothing, so repeated
        /// calls change only the Enabled flags. It must run after any code change to the path text,
        /// because the read-only path box gets no typed edits that could trigger it.
        /// </summary>
        private void UpdateUIState()
        {
            bool enabled = chkUseSSL.Checked;

            grpSslSettings.Enabled = enabled;
            txtDomainName.Enabled = enabled;
            txtHttpsPort.Enabled = enabled;
            txtCertificatePath.Enabled = enabled;
            txtCertificatePassword.Enabled = enabled;
            btnBrowseCertificate.Enabled = enabled;
            chkAutoGenerateSelfSigned.Enabled = enabled;

            // Generate needs both HTTPS on and auto-generate checked. Validate needs HTTPS on and
            // a non-empty path; for example, an empty path keeps it disabled even with HTTPS on.
            btnGenerateSelfSigned.Enabled = enabled && chkAutoGenerateSelfSigned.Checked;
            btnValidateCertificate.Enabled = enabled && !string.IsNullOrEmpty(txtCertificatePath.Text);
        }

        private void btnBrowseCertificate_Click(object? sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "SSL Sertifikas? Seç (.pfx)";
                openFileDialog.Filter = "PFX Dosyalar? (*.pfx)|*.pfx|Tüm Dosyalar (*.*)|*.*";
                // CheckFileExists makes the dialog refuse names that do not exist, so the path
                // copied below points to a file that existed when it was chosen.
                openFileDialog.CheckFileExists = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtCertificatePath.Text = openFileDialog.FileName;
                    // Browsing is one of the two ways the read-only path box changes. Refreshing
                    // here enables Validate now that the path is non-empty.
                    UpdateUIState();
                }
            }
        }

        private void btnGenerateSelfSigned_Click(object? sender, EventArgs e)
        {
            // The finally block runs on every exit, including the early returns and a cancelled
            // save dialog. It always leaves the Generate button enabled and restores the default
            // cursor.
            try
            {
                // Validation
                if (string.IsNullOrWhiteSpace(txtDomainName.Text))
                {
                    MessageBox.Show("Lütfen domain adı girin (örn: api.example.com veya localhost)",
                        "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtCertificatePassword.Text))
                {
                    MessageBox.Show("Lütfen sertifika için bir şifre girin.",
                        "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Save file dialog
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Title = "Sertifikayı Kaydet";
                    saveFileDialog.Filter = "PFX Dosyalar? (*.pfx)|*.pfx";
                    // Suggests a file name from the domain with dots turned into underscores; for
                    // example, api.example.com gives api_example_com_certificate.pfx.
                    saveFileDialog.FileName = txtDomainName.Text.Replace(".", "_") + "_certificate.pfx";

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Show progress
                        btnGenerateSelfSigned.Enabled = false;
                        this.Cursor = Cursors.WaitCursor;
                        // Lets the disabled button and wait cursor paint before the certificate is
                        // created on the UI thread, which handles no further messages until the
                        // call returns.
                        Application.DoEvents();

                        // Generate certificate
                        string certPath = SslCertificateManager.CreateSelfSignedCertificate(
                            txtDomainName.Text,
                            txtCertificatePassword.Text,
                            saveFileDialog.FileName,
                            validityYears: 5);

                        // Shows the path returned by the manager rather than the one chosen in the
                        // save dialog, then the refresh below enables Validate for it.
                        txtCertificatePath.Text = certPath;

                        MessageBox.Show($"Self-signed SSL sertifikası oluşturuldu!\n\n" +
                            $"Dosya: {certPath}\n\n" +
                            $"NOT: Bu sertifika self-signed olduğu için tarayıcılar güvenlik uyarısı verebilir.\n" +
                            $"Üretim ortamı için resmi bir CA'dan sertifika almanız önerilir.",
                            "Başarılı", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Enable validate button
                        UpdateUIState();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure from the manager is logged and reported here, and the dialog stays
                // open with the path box unchanged.
                Logger.WriteException(ex);
                MessageBox.Show("Sertifika olu?turma hatas?:\n\n" + ex.Message,
                    "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnGenerateSelfSigned.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Both path and password must be non-blank before ValidateCertificate is asked. On success
        /// the details come from a second call, GetCertificateInfo, and if that returns null no
        /// message is shown at all.
        /// </summary>
        private void btnValidateCertificate_Click(object? sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtCertificatePath.Text))
                {
                    MessageBox.Show("Lütfen sertifika dosyası seçin.", "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtCertificatePassword.Text))
                {
                    MessageBox.Show("Lütfen sertifika şifresini girin.", "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (SslCertificateManager.ValidateCertificate(txtCertificatePath.Text, txtCertificatePassword.Text, out string error))
                {
                    var cert = SslCertificateManager.GetCertificateInfo(txtCertificatePath.Text, txtCertificatePassword.Text);
                    if (cert != null)
                    {
                        MessageBox.Show($"Sertifika geçerli!\n\n" +
                            $"Konu: {cert.Subject}\n" +
                            $"Düzenleyen: {cert.Issuer}\n" +
                            $"Geçerlilik: {cert.NotBefore:dd.MM.yyyy} - {cert.NotAfter:dd.MM.yyyy}\n" +
                            $"Thumbprint: {cert.Thumbprint}",
                            "Sertifika Bilgileri", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // error is the text handed back through the out parameter of
                    // ValidateCertificate.
                    MessageBox.Show($"Sertifika geçersiz!\n\n{error}",
                        "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                MessageBox.Show("Do?rulama hatas?:\n\n" + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks run only when HTTPS is on, in a fixed order that stops at the first failure. With
        /// HTTPS off, every field is copied as typed, even blank ones.
        /// </summary>
        private void btnSave_Click(object? sender, EventArgs e)
        {
            try
            {
                // Validation
                if (chkUseSSL.Checked)
                {
                    if (string.IsNullOrWhiteSpace(txtDomainName.Text))
                    {
                        MessageBox.Show("Lütfen domain adı girin.", "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Only TryParse decides here: 8443 passes, while abc or a blank box fails. The
                    // parsed number is not kept; the text itself is what gets saved.
                    if (string.IsNullOrWhiteSpace(txtHttpsPort.Text) || !int.TryParse(txtHttpsPort.Text, out int port))
                    {
                        MessageBox.Show("Lütfen geçerli bir HTTPS portu girin.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // With auto-generate checked, the path and password are not checked at all, so
                    // a blank path can be saved in that mode.
                    if (!chkAutoGenerateSelfSigned.Checked)
                    {
                        if (string.IsNullOrWhiteSpace(txtCertificatePath.Text) || !File.Exists(txtCertificatePath.Text))
                        {
                            MessageBox.Show("Lütfen geçerli bir sertifika dosyas? seçin veya otomatik oluştur seçeneğini işaretleyin.",
                                "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        if (string.IsNullOrWhiteSpace(txtCertificatePassword.Text))
                        {
                            MessageBox.Show("Lütfen sertifika şifresini girin.", "Uyar?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Validate certificate
                        if (!SslCertificateManager.ValidateCertificate(txtCertificatePath.Text, txtCertificatePassword.Text, out string error))
                        {
                            // An invalid certificate does not block saving by itself. Answering
                            // Yes falls through to the copy below; No keeps the dialog open with
                            // nothing written.
                            if (MessageBox.Show($"Sertifika geçersiz:\n\n{error}\n\nYine de kaydetmek istiyor musunuz?",
                                "Uyar?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                }

                // Save settings
                SslSettings.UseSSL = chkUseSSL.Checked;
                // Settings are written only after every check has passed or been overridden. Any
                // earlier return leaves the object exactly as it was loaded.
                SslSettings.DomainName = txtDomainName.Text;
                SslSettings.HttpsPort = txtHttpsPort.Text;
                SslSettings.CertificatePath = txtCertificatePath.Text;
                SslSettings.CertificatePassword = txtCertificatePassword.Text;
                SslSettings.AutoGenerateSelfSigned = chkAutoGenerateSelfSigned.Checked;

                // OK is the result that tells the caller SslSettings now holds the edited values.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // An exception from the file check or validation is logged and shown, and the
                // dialog stays open with no result set.
                Logger.WriteException(ex);
                MessageBox.Show("Kaydetme hatası:\n\n" + ex.Message,
                    "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object? sender, EventArgs e)
        {
            // Writes nothing back to SslSettings, so any edits made in the controls are discarded.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void chkAutoGenerateSelfSigned_CheckedChanged(object? sender, EventArgs e)
        {
            // Toggling auto-generate changes only whether the Generate button is enabled; the
            // saved flag is taken from this box in btnSave_Click.
            UpdateUIState();
        }
        protected override void Dispose(bool disposing)
        {
            // The components container starts null and the shown InitializeComponent never assigns
            // it, so in that case only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds and lays out the controls, wires every handler including Load, masks the password
        /// box and makes the path box read-only. The title and default port set here are replaced
        /// by the constructor's title and by LoadSettings.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkUseSSL = new System.Windows.Forms.CheckBox();
            this.grpSslSettings = new System.Windows.Forms.GroupBox();
            this.btnValidateCertificate = new System.Windows.Forms.Button();
            this.btnGenerateSelfSigned = new System.Windows.Forms.Button();
            this.chkAutoGenerateSelfSigned = new System.Windows.Forms.CheckBox();
            this.txtCertificatePassword = new System.Windows.Forms.TextBox();
            this.lblCertificatePassword = new System.Windows.Forms.Label();
            this.btnBrowseCertificate = new System.Windows.Forms.Button();
            this.txtCertificatePath = new System.Windows.Forms.TextBox();
            this.lblCertificatePath = new System.Windows.Forms.Label();
            this.txtHttpsPort = new System.Windows.Forms.TextBox();
            this.lblHttpsPort = new System.Windows.Forms.Label();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSslSettings.SuspendLayout();
            this.SuspendLayout();
            //
            // chkUseSSL
            //
            this.chkUseSSL.AutoSize = true;
            this.chkUseSSL.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.chkUseSSL.Location = new System.Drawing.Point(22, 26);
            this.chkUseSSL.Margin = new System.Windows.Forms.Padding(6);
            this.chkUseSSL.Name = "chkUseSSL";
            this.chkUseSSL.Size = new System.Drawing.Size(249, 36);
            this.chkUseSSL.TabIndex = 0;
            this.chkUseSSL.Text = "SSL/HTTPS Kullan";
            this.chkUseSSL.UseVisualStyleBackColor = true;
            this.chkUseSSL.CheckedChanged += new System.EventHandler(this.chkUseSSL_CheckedChanged);
            //
            // grpSslSettings
            //
            this.grpSslSettings.Controls.Add(this.btnValidateCertificate);
            this.grpSslSettings.Controls.Add(this.btnGenerateSelfSigned);
            this.grpSslSettings.Controls.Add(this.chkAutoGenerateSelfSigned);
            this.grpSslSettings.Controls.Add(this.txtCertificatePassword);
            this.grpSslSettings.Controls.Add(this.lblCertificatePassword);
            this.grpSslSettings.Controls.Add(this.btnBrowseCertificate);
            this.grpSslSettings.Controls.Add(this.txtCertificatePath);
            this.grpSslSettings.Controls.Add(this.lblCertificatePath);
            this.grpSslSettings.Controls.Add(this.txtHttpsPort);
            this.grpSslSettings.Controls.Add(this.lblHttpsPort);
            this.grpSslSettings.Controls.Add(this.txtDomainName);
            this.grpSslSettings.Controls.Add(this.lblDomainName);
            this.grpSslSettings.Location = new System.Drawing.Point(22, 79);
            this.grpSslSettings.Margin = new System.Windows.Forms.Padding(6);
            this.grpSslSettings.Name = "grpSslSettings";
            this.grpSslSettings.Padding = new System.Windows.Forms.Padding(6);
            this.grpSslSettings.Size = new System.Drawing.Size(1040, 597);
            this.grpSslSettings.TabIndex = 1;
            this.grpSslSettings.TabStop = false;
            this.grpSslSettings.Text = "SSL Ayarları";
            //
            // btnValidateCertificate
            //
            this.btnValidateCertificate.Location = new System.Drawing.Point(756, 482);
            this.btnValidateCertificate.Margin = new System.Windows.Forms.Padding(6);
            this.btnValidateCertificate.Name = "btnValidateCertificate";
            this.btnValidateCertificate.Size = new System.Drawing.Size(256, 58);
            this.btnValidateCertificate.TabIndex = 11;
            this.btnValidateCertificate.Text = "Sertifikayı Doğrula";
            this.btnValidateCertificate.UseVisualStyleBackColor = true;
            this.btnValidateCertificate.Click += new System.EventHandler(this.btnValidateCertificate_Click);
            //
            // btnGenerateSelfSigned
            //
            this.btnGenerateSelfSigned.Location = new System.Drawing.Point(503, 482);
            this.btnGenerateSelfSigned.Margin = new System.Windows.Forms.Padding(6);
            this.btnGenerateSelfSigned.Name = "btnGenerateSelfSigned";
            this.btnGenerateSelfSigned.Size = new System.Drawing.Size(241, 58);
            this.btnGenerateSelfSigned.TabIndex = 10;
            this.btnGenerateSelfSigned.Text = "Şimdi Oluştur";
            this.btnGenerateSelfSigned.UseVisualStyleBackColor = true;
            this.btnGenerateSelfSigned.Click += new System.EventHandler(this.btnGenerateSelfSigned_Click);
            //
            // chkAutoGenerateSelfSigned
            //
            this.chkAutoGenerateSelfSigned.AutoSize = true;
            this.chkAutoGenerateSelfSigned.Location = new System.Drawing.Point(28, 491);
            this.chkAutoGenerateSelfSigned.Margin = new System.Windows.Forms.Padding(6);
            this.chkAutoGenerateSelfSigned.Name = "chkAutoGenerateSelfSigned";
            this.chkAutoGenerateSelfSigned.Size = new System.Drawing.Size(454, 36);
            this.chkAutoGenerateSelfSigned.TabIndex = 9;
            this.chkAutoGenerateSelfSigned.Text = "Self-Signed Sertifika Otomatik Oluştur";
            this.chkAutoGenerateSelfSigned.UseVisualStyleBackColor = true;
            this.chkAutoGenerateSelfSigned.CheckedChanged += new System.EventHandler(this.chkAutoGenerateSelfSigned_CheckedChanged);
            //
            // txtCertificatePassword
            //
            this.txtCertificatePassword.Location = new System.Drawing.Point(28, 422);
            this.txtCertificatePassword.Margin = new System.Windows.Forms.Padding(6);
            this.txtCertificatePassword.Name = "txtCertificatePassword";
            this.txtCertificatePassword.PasswordChar = '?';
            this.txtCertificatePassword.Size = new System.Drawing.Size(554, 39);
            this.txtCertificatePassword.TabIndex = 8;
            //
            // lblCertificatePassword
            //
            this.lblCertificatePassword.AutoSize = true;
            this.lblCertificatePassword.Location = new System.Drawing.Point(28, 384);
            this.lblCertificatePassword.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCertificatePassword.Name = "lblCertificatePassword";
            this.lblCertificatePassword.Size = new System.Drawing.Size(174, 32);
            this.lblCertificatePassword.TabIndex = 7;
            this.lblCertificatePassword.Text = "Sertifika ?ifresi:";
            //
            // btnBrowseCertificate
            //
            this.btnBrowseCertificate.Location = new System.Drawing.Point(819, 314);
            this.btnBrowseCertificate.Margin = new System.Windows.Forms.Padding(6);
            this.btnBrowseCertificate.Name = "btnBrowseCertificate";
            this.btnBrowseCertificate.Size = new System.Drawing.Size(193, 51);
            this.btnBrowseCertificate.TabIndex = 6;
            this.btnBrowseCertificate.Text = "Gözat...";
            this.btnBrowseCertificate.UseVisualStyleBackColor = true;
            this.btnBrowseCertificate.Click += new System.EventHandler(this.btnBrowseCertificate_Click);
            //
            // txtCertificatePath
            //
            this.txtCertificatePath.Location = new System.Drawing.Point(28, 316);
            this.txtCertificatePath.Margin = new System.Windows.Forms.Padding(6);
            this.txtCertificatePath.Name = "txtCertificatePath";
            this.txtCertificatePath.ReadOnly = true;
            this.txtCertificatePath.Size = new System.Drawing.Size(777, 39);
            this.txtCertificatePath.TabIndex = 5;
            //
            // lblCertificatePath
            //
            this.lblCertificatePath.AutoSize = true;
            this.lblCertificatePath.Location = new System.Drawing.Point(28, 277);
            this.lblCertificatePath.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCertificatePath.Name = "lblCertificatePath";
            this.lblCertificatePath.Size = new System.Drawing.Size(252, 32);
            this.lblCertificatePath.TabIndex = 4;
            this.lblCertificatePath.Text = "Sertifika Dosyası (.pfx):";
            //
            // txtHttpsPort
            //
            this.txtHttpsPort.Location = new System.Drawing.Point(28, 209);
            this.txtHttpsPort.Margin = new System.Windows.Forms.Padding(6);
            this.txtHttpsPort.Name = "txtHttpsPort";
            this.txtHttpsPort.Size = new System.Drawing.Size(182, 39);
            this.txtHttpsPort.TabIndex = 3;
            this.txtHttpsPort.Text = "443";
            //
            // lblHttpsPort
            //
            this.lblHttpsPort.AutoSize = true;
            this.lblHttpsPort.Location = new System.Drawing.Point(28, 171);
            this.lblHttpsPort.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblHttpsPort.Name = "lblHttpsPort";
            this.lblHttpsPort.Size = new System.Drawing.Size(137, 32);
            this.lblHttpsPort.TabIndex = 2;
            this.lblHttpsPort.Text = "HTTPS Port:";
            //
            // txtDomainName
            //
            this.txtDomainName.Location = new System.Drawing.Point(28, 102);
            this.txtDomainName.Margin = new System.Windows.Forms.Padding(6);
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.Size = new System.Drawing.Size(981, 39);
            this.txtDomainName.TabIndex = 1;
            //
            // lblDomainName
            //
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Location = new System.Drawing.Point(28, 64);
            this.lblDomainName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(392, 32);
            this.lblDomainName.TabIndex = 0;
            this.lblDomainName.Text = "Domain Adı (örn: api.example.com):";
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnSave.Location = new System.Drawing.Point(698, 704);
            this.btnSave.Margin = new System.Windows.Forms.Padding(6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(167, 64);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Kaydet";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(877, 704);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(167, 64);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "?ptal";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // SslConfigDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 32F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1085, 794);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpSslSettings);
            this.Controls.Add(this.chkUseSSL);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SslConfigDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SSL Yap?land?rmas?";
            this.Load += new System.EventHandler(this.SslConfigDialog_Load);
            this.grpSslSettings.ResumeLayout(false);
            this.grpSslSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
