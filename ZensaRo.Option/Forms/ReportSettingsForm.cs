/*
 * Collects a login, a password, a licence code, a report licence code and a report description,
 * then on OK looks the licence up through RaporlamaApiClient and either creates a new branch
 * record or updates the one whose LicenseCode matches the report licence code. Both paths write
 * this machine's address, the login and the password into the branch, then store the codes and ids
 * through LocalRaporLicenseService and call RegistryAdd. On load, saved codes prefill the fields.
 * The licence code is copied into the report licence field whenever that field is blank. The
 * dialog closes with OK only after a successful save; every failure shows a message and leaves it
 * open.
 */
namespace ZensaRo.Option.Forms;

using ZensaRo.Api.Log;
using ZensaRo.Option.Classes;
using Application = System.Windows.Forms.Application;

public class ReportSettingsForm : Form
{
    private System.ComponentModel.IContainer components;
    private GroupBox grpKullanici;
    private Label lblKullaniciAdi;
    private TextBox txtKullaniciAdi;
    private Label lblSifre;
    private TextBox txtSifre;
    private GroupBox grpLisans;
    private Label lblLisansNo;
    private TextBox txtLisansNo;
    private Label lblRaporLisansNo;
    private TextBox txtRaporLisansNo;
    private Label lblRaporTanimi;
    private TextBox txtRaporTanimi;
    private Button btnOk;
    private Button btnCancel;
    private string _copiedLisansNo;

    public ReportSettingsForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Only non-empty saved values overwrite the boxes. Setting txtLisansNo.Text here already
    /// raises TextChanged, and the saved BranchLicenseCode then overwrites whatever that copied;
    /// the final call covers the case where neither value was set.
    /// </summary>
    private void ReportSettingsForm_Load(object sender, EventArgs e)
    {
        LocalRaporLicenseService saved = LocalRaporLicenseService.Load();
        if (saved != null)
        {
            if (!string.IsNullOrEmpty(saved.LicenseCode))
                txtLisansNo.Text = saved.LicenseCode;
            if (!string.IsNullOrEmpty(saved.BranchLicenseCode))
                txtRaporLisansNo.Text = saved.BranchLicenseCode;
        }

        ApplyLisansNoToRaporLisansNoIfEmpty();
    }

    private void txtLisansNo_TextChanged(object sender, EventArgs e)
    {
        ApplyLisansNoToRaporLisansNoIfEmpty();
    }

    /// <summary>
    /// Returns early if either box is null. It acts on a blank target, or on one that still holds
    /// the value it last copied, so typing "AB" one key at a time ends with "AB" in the field.
    /// </summary>
    private void ApplyLisansNoToRaporLisansNoIfEmpty()
    {
        if (txtRaporLisansNo == null || txtLisansNo == null) return;
        bool autoFilled = _copiedLisansNo != null && txtRaporLisansNo.Text == _copiedLisansNo;
        if ((string.IsNullOrWhiteSpace(txtRaporLisansNo.Text) || autoFilled) && !string.IsNullOrWhiteSpace(txtLisansNo.Text))
        {
            _copiedLisansNo = (txtLisansNo.Text ?? "").Trim();
            txtRaporLisansNo.Text = _copiedLisansNo;
        }
    }

    /// <summary>
    /// Each property reads the current text on every access, trimmed, and yields "" instead of
    /// null.
    /// </summary>
    public string KullaniciAdi => txtKullaniciAdi?.Text?.Trim() ?? "";
    public string Sifre => txtSifre?.Text?.Trim() ?? "";
    public string LisansNo => txtLisansNo?.Text?.Trim() ?? "";
    public string RaporLisansNo => txtRaporLisansNo?.Text?.Trim() ?? "";
    public string RaporTanimi => txtRaporTanimi?.Text?.Trim() ?? "";

    /// <summary>
    /// Exceptions are caught inside because an async void handler has no caller to receive them.
    /// Both buttons stay disabled across the awaits so a second click cannot start a parallel save.
    /// ConfigureAwait(true) resumes on the UI thread, where the controls and MessageBox are used.
    /// </summary>
    private async void btnOk_Click(object sender, EventArgs e)
    {
        string licenseCode = LisansNo;
        if (string.IsNullOrWhiteSpace(licenseCode))
        {
            MessageBox.Show("Lisans No giriniz.", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        btnOk.Enabled = false;
        btnCancel.Enabled = false;
        try
        {
            LicenseDto license = await RaporlamaApiClient.GetLicenseByCodeAsync(licenseCode).ConfigureAwait(true);
            // A null licence means the code was not found; the return still runs the finally
            // block.
            if (license == null)
            {
                MessageBox.Show(
                    "Bu lisans kodu raporlama API'sinde bulunamadı.\r\n\r\n" +
                    "• Lisans No'nun doğru yazıldığından emin olun.\r\n" +
                    "• Bu lisans kodunun raporlama API ortamında (test.raporlama-api.example) kayıtlı olduğundan emin olun.\r\n" +
                    "• Bayi panelindeki lisanslar farklı bir sistemdeyse, aynı kodun raporlama API veritabanında da tanımlı olması gerekir.",
                    "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A null branch list counts as empty, so the first branch under a licence is created
            // with IsRoot true.
            List<BranchDto> branches = await RaporlamaApiClient.GetBranchesByLicenseIdAsync(license.Id).ConfigureAwait(true) ?? new List<BranchDto>();
            // A BaseAddress of "X" and a LocalPort of 5000 give "X:5000".
            var baseUrl = Network.BaseAddress + ":" + Settings.Instance.ServiceSettings.LocalPort;

            if (string.IsNullOrWhiteSpace(RaporLisansNo))
            {
                // The quota check runs only when creating: BranchCount 3 with 3 branches refuses,
                // with 2 it proceeds, and BranchCount 0 always refuses.
                if (license.BranchCount <= branches.Count)
                {
                    MessageBox.Show("Rapor sayısı aşılmıştır !!!", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string newCode = RaporLicenseCodeGenerator.Generate(12);
                var newBranch = new BranchDto
                {
                    LicenseId = license.Id,
                    LicenseCode = newCode,
                    Name = RaporTanimi,
                    BranchName = RaporTanimi,
                    BaseAddress = baseUrl,
                    FlapUser = KullaniciAdi,
                    FlapPassword = Sifre,
                    IsRoot = branches.Count == 0,
                    UpdateOn = DateTime.UtcNow
                };
                // A null result means the create failed; nothing is saved locally or registered.
                BranchDto created = await RaporlamaApiClient.CreateBranchAsync(newBranch).ConfigureAwait(true);
                if (created == null)
                {
                    MessageBox.Show("Rapor oluşturulurken hata oluştu.", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                LocalRaporLicenseService.Save(licenseCode, newCode, license.Id, created.Id);
                LocalRaporLicenseService.RegistryAdd(Application.StartupPath);
                Logger.Write("[Rapor Ayarları] Yeni rapor kaydedildi: " + newCode);
                MessageBox.Show("Rapor başarıyla kaydedildi.", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The match ignores case and only searches this licence's branches, so a code that
                // belongs to another licence is reported as not found.
                BranchDto existing = branches.Find(b => string.Equals(b.LicenseCode, RaporLisansNo, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                {
                    MessageBox.Show("Rapor lisansı bulunamadı !!!", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The fetched object is changed and sent whole, so fields not set here keep their
                // server values.
                existing.Name = RaporTanimi;
                existing.BranchName = RaporTanimi;
                existing.BaseAddress = baseUrl;
                existing.FlapUser = KullaniciAdi;
                existing.FlapPassword = Sifre;
                existing.UpdateOn = DateTime.UtcNow;
                BranchDto updated = await RaporlamaApiClient.UpdateBranchAsync(existing).ConfigureAwait(true);
                if (updated == null)
                {
                    MessageBox.Show("Rapor güncellenirken hata oluştu.", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Stores the code as typed, not existing.LicenseCode, so its letter case can
                // differ from the server's.
                LocalRaporLicenseService.Save(licenseCode, RaporLisansNo, license.Id, existing.Id);
                LocalRaporLicenseService.RegistryAdd(Application.StartupPath);
                Logger.Write("[Rapor Ayarları] Rapor güncellendi: " + RaporLisansNo);
                MessageBox.Show("Rapor başarıyla güncellendi.", "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Reached only after a successful create or update; every early return skips it.
            DialogResult = DialogResult.OK;
            Close();
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            MessageBox.Show("Hata: " + ex.Message, "Rapor Ayarları", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            btnOk.Enabled = true;
            btnCancel.Enabled = true;
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// The null-conditional call lets Dispose run when components is null.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
            components?.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Also wires TextChanged and Load, and makes Enter and Escape trigger the OK and Cancel
    /// handlers through AcceptButton and CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
        this.grpKullanici = new GroupBox();
        this.lblKullaniciAdi = new Label();
        this.txtKullaniciAdi = new TextBox();
        this.lblSifre = new Label();
        this.txtSifre = new TextBox();
        this.grpLisans = new GroupBox();
        this.lblLisansNo = new Label();
        this.txtLisansNo = new TextBox();
        this.lblRaporLisansNo = new Label();
        this.txtRaporLisansNo = new TextBox();
        this.lblRaporTanimi = new Label();
        this.txtRaporTanimi = new TextBox();
        this.btnOk = new Button();
        this.btnCancel = new Button();
        this.grpKullanici.SuspendLayout();
        this.grpLisans.SuspendLayout();
        this.SuspendLayout();

        // grpKullanici
        this.grpKullanici.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.grpKullanici.Location = new System.Drawing.Point(18, 18);
        this.grpKullanici.Margin = new Padding(4);
        this.grpKullanici.Name = "grpKullanici";
        this.grpKullanici.Padding = new Padding(4);
        this.grpKullanici.Size = new System.Drawing.Size(618, 160);
        this.grpKullanici.TabIndex = 0;
        this.grpKullanici.TabStop = false;
        this.grpKullanici.Text = "Kullanıcı";
        this.lblKullaniciAdi.AutoSize = true;
        this.lblKullaniciAdi.Location = new System.Drawing.Point(18, 42);
        this.lblKullaniciAdi.Name = "lblKullaniciAdi";
        this.lblKullaniciAdi.Size = new System.Drawing.Size(163, 32);
        this.lblKullaniciAdi.TabIndex = 0;
        this.lblKullaniciAdi.Text = "Kullanıcı Adı :";
        this.txtKullaniciAdi.Location = new System.Drawing.Point(240, 38);
        this.txtKullaniciAdi.Margin = new Padding(4);
        this.txtKullaniciAdi.Name = "txtKullaniciAdi";
        this.txtKullaniciAdi.Size = new System.Drawing.Size(360, 39);
        this.txtKullaniciAdi.TabIndex = 1;
        this.lblSifre.AutoSize = true;
        this.lblSifre.Location = new System.Drawing.Point(18, 98);
        this.lblSifre.Name = "lblSifre";
        this.lblSifre.Size = new System.Drawing.Size(82, 32);
        this.lblSifre.TabIndex = 2;
        this.lblSifre.Text = "Şifre :";
        this.txtSifre.Location = new System.Drawing.Point(240, 94);
        this.txtSifre.Margin = new Padding(4);
        this.txtSifre.Name = "txtSifre";
        this.txtSifre.Size = new System.Drawing.Size(360, 39);
        this.txtSifre.TabIndex = 3;
        this.txtSifre.PasswordChar = '*';
        this.grpKullanici.Controls.Add(this.txtSifre);
        this.grpKullanici.Controls.Add(this.lblSifre);
        this.grpKullanici.Controls.Add(this.txtKullaniciAdi);
        this.grpKullanici.Controls.Add(this.lblKullaniciAdi);

        // grpLisans
        this.grpLisans.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.grpLisans.Location = new System.Drawing.Point(18, 186);
        this.grpLisans.Margin = new Padding(4);
        this.grpLisans.Name = "grpLisans";
        this.grpLisans.Padding = new Padding(4);
        this.grpLisans.Size = new System.Drawing.Size(618, 218);
        this.grpLisans.TabIndex = 1;
        this.grpLisans.TabStop = false;
        this.grpLisans.Text = "Lisans";
        this.lblLisansNo.AutoSize = true;
        this.lblLisansNo.Location = new System.Drawing.Point(18, 42);
        this.lblLisansNo.Name = "lblLisansNo";
        this.lblLisansNo.Size = new System.Drawing.Size(132, 32);
        this.lblLisansNo.TabIndex = 0;
        this.lblLisansNo.Text = "Lisans No :";
        this.txtLisansNo.Location = new System.Drawing.Point(240, 38);
        this.txtLisansNo.Margin = new Padding(4);
        this.txtLisansNo.Name = "txtLisansNo";
        this.txtLisansNo.Size = new System.Drawing.Size(360, 39);
        this.txtLisansNo.TabIndex = 1;
        this.txtLisansNo.TextChanged += new EventHandler(txtLisansNo_TextChanged);
        this.lblRaporLisansNo.AutoSize = true;
        this.lblRaporLisansNo.Location = new System.Drawing.Point(18, 98);
        this.lblRaporLisansNo.Name = "lblRaporLisansNo";
        this.lblRaporLisansNo.Size = new System.Drawing.Size(192, 32);
        this.lblRaporLisansNo.TabIndex = 2;
        this.lblRaporLisansNo.Text = "Rapor Lisans No :";
        this.txtRaporLisansNo.Location = new System.Drawing.Point(240, 94);
        this.txtRaporLisansNo.Margin = new Padding(4);
        this.txtRaporLisansNo.Name = "txtRaporLisansNo";
        this.txtRaporLisansNo.Size = new System.Drawing.Size(360, 39);
        this.txtRaporLisansNo.TabIndex = 3;
        this.lblRaporTanimi.AutoSize = true;
        this.lblRaporTanimi.Location = new System.Drawing.Point(18, 154);
        this.lblRaporTanimi.Name = "lblRaporTanimi";
        this.lblRaporTanimi.Size = new System.Drawing.Size(162, 32);
        this.lblRaporTanimi.TabIndex = 4;
        this.lblRaporTanimi.Text = "Rapor Tanımı :";
        this.txtRaporTanimi.Location = new System.Drawing.Point(240, 150);
        this.txtRaporTanimi.Margin = new Padding(4);
        this.txtRaporTanimi.Name = "txtRaporTanimi";
        this.txtRaporTanimi.Size = new System.Drawing.Size(360, 39);
        this.txtRaporTanimi.TabIndex = 5;
        this.grpLisans.Controls.Add(this.txtRaporTanimi);
        this.grpLisans.Controls.Add(this.lblRaporTanimi);
        this.grpLisans.Controls.Add(this.txtRaporLisansNo);
        this.grpLisans.Controls.Add(this.lblRaporLisansNo);
        this.grpLisans.Controls.Add(this.txtLisansNo);
        this.grpLisans.Controls.Add(this.lblLisansNo);

        // btnOk
        this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnOk.Location = new System.Drawing.Point(318, 426);
        this.btnOk.Margin = new Padding(4);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(150, 44);
        this.btnOk.TabIndex = 4;
        this.btnOk.Text = "Tamam";
        this.btnOk.UseVisualStyleBackColor = false;
        this.btnOk.Click += new EventHandler(btnOk_Click);
        this.btnOk.BackColor = System.Drawing.Color.FromArgb(220, 235, 252);
        this.btnOk.ForeColor = System.Drawing.Color.FromArgb(0, 90, 158);
        this.btnOk.FlatStyle = FlatStyle.Flat;
        this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        this.btnOk.FlatAppearance.BorderSize = 1;

        // btnCancel
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCancel.Location = new System.Drawing.Point(486, 426);
        this.btnCancel.Margin = new Padding(4);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(150, 44);
        this.btnCancel.TabIndex = 5;
        this.btnCancel.Text = "İptal";
        this.btnCancel.UseVisualStyleBackColor = false;
        this.btnCancel.Click += new EventHandler(btnCancel_Click);
        this.btnCancel.BackColor = System.Drawing.Color.White;
        this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
        this.btnCancel.FlatStyle = FlatStyle.Flat;
        this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(190, 190, 190);
        this.btnCancel.FlatAppearance.BorderSize = 1;

        // Form
        this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 32F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(654, 486);
        this.Controls.Add(this.grpKullanici);
        this.Controls.Add(this.grpLisans);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ReportSettingsForm";
        this.Text = "Rapor Ayarları";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Load += new EventHandler(ReportSettingsForm_Load);
        this.AcceptButton = this.btnOk;
        this.CancelButton = this.btnCancel;
        this.grpKullanici.ResumeLayout(false);
        this.grpKullanici.PerformLayout();
        this.grpLisans.ResumeLayout(false);
        this.grpLisans.PerformLayout();
        this.ResumeLayout(false);
    }
}
