/*
 * Configures, starts and stops a REST API and a static web front-end server, and keeps the window
 * in the system tray. On load, settings are read from a per-user copy of the settings file and
 * pushed into the controls. Status comes back through static events (RestApi.OnStateChange,
 * StaticFileServer.OnUIStateChange, Logger.OnLog), and each handler marshals to the UI thread
 * before updating labels, buttons and the log. The fields _isRunning, _isUIRunning,
 * _lastServiceState and the in-progress flags tie the start/stop buttons, the startup retry loop
 * and the close-to-tray logic together. On the log tab, an admin login loads users and their
 * mobile permissions, whose checkbox indices map to fixed database keys.
 */
using ZensaRo.Api;
using ZensaRo.Api.Log;
using ZensaRo.Option.Classes;
using ZensaRo.Option.Forms;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace ZensaRo.Option.Forms
{
    using Application = System.Windows.Forms.Application;

    public partial class ServerConfig : Form
    {
        /// <summary>
        /// Used for both status labels while a server runs. It is the same RGB as the header panel
        /// and the group box captions set in InitializeComponent.
        /// </summary>
        private static readonly Color ServiceRunningColor = Color.FromArgb(13, 71, 161);
        /// <summary>
        /// Pause between startup attempts. With AutoStartMaxAttempts at 60 and no license ever
        /// found, the loop sleeps 59 times, so about 590 seconds pass before it gives up, plus the
        /// time of each license query.
        /// </summary>
        private static readonly TimeSpan AutoStartRetryDelay = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Same file name for the seed copy next to the executable and for the per-user writable
        /// copy. StartSettingsAsync only copies the seed when the writable copy is missing.
        /// </summary>
        private const string PrimarySettingsFileName = "FlapService3Settings.Option.bin";
        /// <summary>
        /// Older file name, used as a seed only when neither the writable copy nor the primary
        /// app-side file exists.
        /// </summary>
        private const string LegacySettingsFileName = "FlapService3Settings.bin";
        /// <summary>
        /// Optional icon file in the startup folder. When it is absent or unreadable, the designer
        /// resource icon stays in use.
        /// </summary>
        private const string PreferredIconFileName = "api.ico";
        /// <summary>
        /// A new instance is created by every StartUIServer call, and StopUIServer sets it back to
        /// null after stopping.
        /// </summary>
        private StaticFileServer _reactServer;
        /// <summary>
        /// Written only by UpdateUIServerState. btnToggleUI_Click reads it to choose between stop
        /// and start, and OnFormClosing reads it to decide whether to stop the server on exit.
        /// </summary>
        private bool _isUIRunning = false;
        /// <summary>
        /// Upper bound for the loop in AutoStartServiceAsync. No delay follows the last attempt.
        /// </summary>
        private const int AutoStartMaxAttempts = 60;
        /// <summary>
        /// True while LoadAutoStartSetting assigns chkAutoStart.Checked. It stops
        /// chkAutoStart_CheckedChanged from saving the settings and re-applying Windows
        /// registration for a change made by code.
        /// </summary>
        private bool _loadingAutoStartSetting;
        /// <summary>
        /// Normalized text of the last API state. AutoStartServiceAsync compares it with the
        /// literals "Çalışıyor" and "Başlatılamadı", so those must match what
        /// NormalizeServiceStateText returns.
        /// </summary>
        private string _lastServiceState = "";
        /// <summary>
        /// Moves groupBox3's right edge to groupBox4's right edge and leaves its left edge in
        /// place. For example, groupBox3.Left 18 and groupBox4.Right 1043 give a width of 1025. It
        /// skips the update while groupBox4 has no width yet.
        /// </summary>
        private void StretchUiBoxToServisBox(object? sender, EventArgs e)
        {
            if (groupBox4.Width <= 0)
                return;

            groupBox3.Width = groupBox4.Right - groupBox3.Left;
        }

        /// <summary>
        /// Mirrors the API's running flag from RestApi state events. ToggleService reads it to
        /// decide whether a click stops or starts the API.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Re-entrancy guard for ToggleService, cleared in its finally block so an early return
        /// still releases it.
        /// </summary>
        private bool _inProgress;
        /// <summary>
        /// Same guard for btnToggleUI_Click.
        /// </summary>
        private bool _inProgressUI;
        /// <summary>
        /// Set only by ExitApp_Click. It lets ServerConfig_FormClosing allow a real close instead
        /// of turning it into a minimize to the tray.
        /// </summary>
        private bool _exiting;
        /// <summary>
        /// Permissions shown in the permissions panel. LoadPermissionsAsync and CopyFromDefault
        /// replace it, and LoadPermissionsUI reads it.
        /// </summary>
        private MobilePermissions _selectedPermissions = new();
        /// <summary>
        /// Becomes true only after LoginAsync has loaded the user list. btnLogin_Click uses it to
        /// choose between login and logout.
        /// </summary>
        private bool _loggedIn;
        /// <summary>
        /// Set while LoadPermissionsUI ticks the list, so permissionsList_ItemCheck returns before
        /// writing those programmatic changes to the database.
        /// </summary>
        private bool _loadingPermissions;

        /// <summary>
        /// Designer container that owns notifyIcon1 and contextMenuStrip1 and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label label2;
        private Label label1;
        private Label label3;
        private GroupBox groupBox1;
        private Button btnSysDbConfig;
        private TextBox txtSysConnectionString;
        private Label label5;
        /// <summary>
        /// Shows log lines newest first, because AddLog prepends each one.
        /// </summary>
        private RichTextBox txtLog;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ShowForm;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem ExitApp;
        private GroupBox groupBox5;
        private RadioButton radioTest;
        private RadioButton radioButton1;
        private GroupBox groupBox4;
        private Label lblStatus;
        private Button btnToggleService;
        private CheckBox chkAutoStart;
        private Label label9;
        private GroupBox groupBox2;
        private Button btnApiSslConfig;
        /// <summary>
        /// Holds the HTTP port when API SSL is off and the HTTPS port when it is on.
        /// StartSettingsAsync fills it from the matching setting, and ToggleService saves it back
        /// to the same one.
        /// </summary>
        private ComboBox cmbLocalPort;
        private TextBox txtLocalAddress;
        private Label label7;
        private TabPage pageSettings;
        private TabPage pageLog;
        private TabControl tab;
        private GroupBox loginGroup;
        private Button btnLogin;
        private TextBox txtPassword;
        private Label label8;
        private TextBox txtUserName;
        private Label label10;
        private GroupBox permissionsGroup;
        private Button btnCopyPermissions;
        private CheckBox chkIsMobileUser;
        /// <summary>
        /// Item positions 0 to 11 are fixed by the designer list. LoadPermissionsUI and
        /// permissionsList_ItemCheck both rely on that order to map items to permission fields and
        /// database keys.
        /// </summary>
        private CheckedListBox permissionsList;
        private GroupBox userListGroup;
        /// <summary>
        /// Entry 0 is always the default-permissions entry. LoginAsync inserts it before the real
        /// users, and CopyFromDefault reads its permissions as the source.
        /// </summary>
        private ListBox userList;
        private GroupBox groupBox3;
        private Button btnToggleUI;
        private Label lblUIStatus;
        private Label label12;
        private GroupBox groupBox6;
        private Button btnUISslConfig;
        private Button btnSelectUIFolder;
        private ComboBox cmbUIPort;
        private TextBox txtUIAddress;
        private Label label11;
        private Label lblFileText;
        private GroupBox groupBoxReport;
        private Button btnReportSettings;

        /// <summary>
        /// InitializeComponent must run first, because ApplyPreferredIcon and the stretch wiring
        /// use notifyIcon1, groupBox4 and groupBox3, which it creates.
        /// </summary>
        public ServerConfig()
        {
            InitializeComponent();
            ApplyPreferredIcon();
            KeepUiBoxStretchedLikeServisBox();
        }

        /// <summary>
        /// Recomputes groupBox3's width whenever groupBox4 is resized or moved, for example by
        /// anchoring or window resizing, and once more when the form is first shown.
        /// </summary>
        private void KeepUiBoxStretchedLikeServisBox()
        {
            groupBox4.SizeChanged += StretchUiBoxToServisBox;
            groupBox4.LocationChanged += StretchUiBoxToServisBox;
            Shown += StretchUiBoxToServisBox;
        }

        /// <summary>
        /// The same Icon instance is set on the window and on the tray icon. Any exception while
        /// loading the file leaves the designer icon in place.
        /// </summary>
        private void ApplyPreferredIcon()
        {
            try
            {
                var iconPath = Path.Combine(Application.StartupPath, PreferredIconFileName);
                if (!File.Exists(iconPath))
                    return;

                var icon = new Icon(iconPath);
                Icon = icon;
                notifyIcon1.Icon = icon;
            }
            catch
            {
                // Varsayılan ikon kullanılmaya devam edilsin.
            }
        }

        /// <summary>
        /// The order of these steps matters. Logging is hooked first so that messages written while
        /// loading settings reach txtLog. Settings load on the thread pool, and controls are filled
        /// through Invoke. Only after that are the state events subscribed, the auto-start flag
        /// applied and the UI server started.
        /// </summary>
        private async void ServerConfig_Load(object sender, EventArgs e)
        {
            StartLogging();
            await Task.Run(StartSettingsAsync);
            StartUpdateUI();
            StartUpdateUIServerState();
            LoadAutoStartSetting();
            StartUIServer();
            Logger.Write("Uygulama hazır.");

            // Windows açılışıyla otomatik başla kapalıysa ve başlangıç çalıştırması ile
            // geldiysek, kayıtlı ayar otomatik başlatmayı yasaklıyor demektir — çık.
            if (Program.IsStartupLaunch && !Settings.Instance.ServiceSettings.AutoStartWithWindows)
            {
                Logger.Write("Windows açılınca otomatik başlatma kapalı; uygulama kapatılıyor.");
                // BeginInvoke queues the exit so that it runs after this Load handler has
                // returned, not from inside it.
                BeginInvoke(new Action(() => ExitApp_Click(this, EventArgs.Empty)));
                return;
            }

            if (Program.IsStartupLaunch)
                await AutoStartServiceAsync();
            else
                ToggleService();
        }

        /// <summary>
        /// Re-applies the stored flag to Windows on every load, so the registration follows the
        /// saved setting. The guard keeps the checkbox handler from saving again, and Apply's
        /// result is ignored here.
        /// </summary>
        private void LoadAutoStartSetting()
        {
            _loadingAutoStartSetting = true;
            try
            {
                var enabled = Settings.Instance.ServiceSettings.AutoStartWithWindows;
                chkAutoStart.Checked = enabled;
                AutoStartManager.Apply(enabled);
            }
            finally
            {
                _loadingAutoStartSetting = false;
            }
        }

        /// <summary>
        /// Saves the new flag before applying it. When AutoStartManager.Apply returns false, the
        /// saved setting keeps the new value and only a warning is shown.
        /// </summary>
        private void chkAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            if (_loadingAutoStartSetting)
                return;

            var enabled = chkAutoStart.Checked;
            Settings.Instance.ServiceSettings.AutoStartWithWindows = enabled;
            Settings.Instance.SaveChanges();

            if (AutoStartManager.Apply(enabled))
                Logger.Write(enabled
                    ? "Windows açılınca otomatik başlatma AÇIK: bilgisayar açılıp oturum açıldığında servis kendiliğinden başlayacak."
                    : "Windows açılınca otomatik başlatma KAPALI.");
            else
                MessageBox.Show("Otomatik başlatma ayarı Windows'a kaydedilemedi. Ayrıntılar log ekranında.",
                    "Otomatik Başlatma", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// SQL gecikmeli açıldığında veya lisans kontrolü ilk denemede boş döndüğünde
        /// bir sonraki deneme kaçırılmasın diye birkaç dakika boyunca tekrar dener.
        /// </summary>
        private async Task AutoStartServiceAsync()
        {
            // Without database settings, no attempt is made at all, because both the license query
            // and the API need that connection.
            if (Settings.Instance.SysDbSettings.IsEmpty)
            {
                Logger.Write("Otomatik başlatma: veritabanı ayarları boş, servis başlatılmadı.");
                return;
            }

            // Each attempt refreshes the license if it is missing. When licensed, it calls
            // ToggleService and then polls the state every 500 ms for up to 30 seconds until it
            // becomes "Çalışıyor" or "Başlatılamadı".
            for (var attempt = 1; attempt <= AutoStartMaxAttempts; attempt++)
            {
                // ToggleService stops the API when _isRunning is true, so the loop leaves before
                // calling it for a service that is already up. It keeps retrying only when the
                // last state was a failure.
                if (_isRunning && _lastServiceState != "Başlatılamadı")
                    return;

                // The license is queried again on each pass, because the database may not accept
                // connections yet on an early attempt.
                if (!LicenseService.HasLicense)
                    LicenseService.HasLicense = await CheckLicense();

                if (LicenseService.HasLicense)
                {
                    // ToggleService only launches the start on a background task and returns. The
                    // result arrives through OnStateChange, which updates _lastServiceState.
                    _lastServiceState = "";
                    ToggleService();
                    var waitUntil = DateTime.Now.AddSeconds(30);
                    // The loop ends on either final state or at the 30-second deadline, whichever
                    // comes first. A timeout falls through to the retry delay.
                    while (DateTime.Now < waitUntil && _lastServiceState is not "Çalışıyor" and not "Başlatılamadı")
                        await Task.Delay(500);

                    if (_lastServiceState == "Çalışıyor")
                    {
                        Logger.Write("Otomatik başlatma: servis çalışıyor.");
                        return;
                    }
                }

                // No delay follows the last attempt, so the failure message appears straight after
                // attempt 60.
                if (attempt < AutoStartMaxAttempts)
                {
                    Logger.Write($"Otomatik başlatma: veritabanı/servis henüz hazır değil ({attempt}/{AutoStartMaxAttempts}), {AutoStartRetryDelay.TotalSeconds:0} sn sonra tekrar denenecek.");
                    await Task.Delay(AutoStartRetryDelay);
                }
            }

            // After every attempt has failed, the window is brought back from the tray so the
            // operator sees the log.
            Logger.Write("Otomatik başlatma: servis başlatılamadı. Veritabanı bağlantısını ve lisansı kontrol edip Başlat'a basın.");
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The handler runs on whatever thread raises the event. When that is not the UI thread, it
        /// re-raises itself through Invoke, which blocks the caller until UpdateUIState has
        /// finished.
        /// </summary>
        private void StartUpdateUI()
        {
            RestApi.OnStateChange += (sender, args) =>
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<(string state, bool isRunning)>((s, e) => UpdateUIState(e.state, e.isRunning)), sender, args);
                    return;
                }

                UpdateUIState(args.State, args.IsRunning);
            };
        }

        /// <summary>
        /// Clears the designer's "&gt;" placeholder before the first message. Log events from any
        /// thread are marshalled to AddLog in the same way as the state events.
        /// </summary>
        private void StartLogging()
        {
            txtLog.Text = "";
            Logger.OnLog += (sender, log) =>
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<string>((s, e) => AddLog(e)), sender, log);
                    return;
                }

                AddLog(log);
            };
        }

        /// <summary>
        /// The first run copies a seed settings file from the application folder into a per-user
        /// folder under LocalApplicationData. All later loads and saves go to that copy, so the
        /// application folder is only read.
        /// </summary>
        private async Task StartSettingsAsync()
        {
            var appBase = Application.StartupPath;
            var appSideSettings = Path.Combine(appBase, PrimarySettingsFileName);
            var appSideLegacy = Path.Combine(appBase, LegacySettingsFileName);

            var writableDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Flap", "ZensaRo");
            // Creating an existing directory does nothing, so this is harmless on every run after
            // the first.
            Directory.CreateDirectory(writableDir);
            var writableSettings = Path.Combine(writableDir, PrimarySettingsFileName);

            if (!File.Exists(writableSettings))
            {
                try
                {
                    // The primary file is preferred over the legacy one, and overwrite is false.
                    // Any copy failure is swallowed, and Settings.Load is still given the writable
                    // path.
                    if (File.Exists(appSideSettings))
                        File.Copy(appSideSettings, writableSettings, overwrite: false);
                    else if (File.Exists(appSideLegacy))
                        File.Copy(appSideLegacy, writableSettings, overwrite: false); // eski sürümden geçiş
                }
                catch
                {
                }
            }

            Settings.Load(writableSettings);

            // Both connection strings are rebuilt before DisplayedConnectionString is copied into
            // the text box below.
            Settings.Instance.SysDbSettings.UpdateConnectionString();
            Settings.Instance.SysDbSettings.UpdateDisplayedConnectionString();

            // This method runs on the thread pool, so every control assignment is wrapped in
            // Invoke.
            Invoke((MethodInvoker)(() =>
            {
                txtSysConnectionString.Text = Settings.Instance.SysDbSettings.DisplayedConnectionString;
                cmbLocalPort.Text = Settings.Instance.ServiceSettings.LocalPort;

                if (Settings.Instance.SslSettings.UseSSL)
                {
                    string domainName = Settings.Instance.SslSettings.DomainName;
                    txtLocalAddress.Text = !string.IsNullOrEmpty(domainName)
                        ? "https://" + domainName
                        : "https://" + (Network.BaseAddress ?? "localhost");
                    cmbLocalPort.Text = Settings.Instance.SslSettings.HttpsPort;
                }
                else
                {
                    var savedBase = Settings.Instance.ServiceSettings.BaseAddress;
                    txtLocalAddress.Text = string.IsNullOrWhiteSpace(savedBase) ? Network.BaseAddress ?? "localhost" : savedBase;
                    cmbLocalPort.Text = Settings.Instance.ServiceSettings.LocalPort;
                }

                LoadUISettings();
            }));

            // The preferred address is looked up in the background without being awaited. A
            // non-blank result replaces the address box only when it differs ignoring case, but it
            // is saved as BaseAddress in every case. Any failure keeps the current address.
            _ = Task.Run(async () =>
            {
                string preferred;
                try
                {
                    preferred = await Network.GetPreferredBaseAddressAsync();
                    if (string.IsNullOrWhiteSpace(preferred))
                        return;

                    Invoke((MethodInvoker)(() =>
                    {
                        var current = (txtLocalAddress.Text ?? string.Empty).Trim();
                        var normalizedPreferred = preferred.Trim();
                        if (!string.Equals(current, normalizedPreferred, StringComparison.OrdinalIgnoreCase))
                            txtLocalAddress.Text = normalizedPreferred;
                        Settings.Instance.ServiceSettings.BaseAddress = normalizedPreferred;
                        Settings.Instance.SaveChanges();
                    }));
                }
                catch
                {
                    // Sessiz geç: zaten mevcut hostname çalışmaya devam ediyor.
                }
            });

            // The license is checked only when a displayed connection string exists. The result
            // lands in the static LicenseService.HasLicense, which ToggleService,
            // btnToggleUI_Click and AutoStartServiceAsync all read.
            if (!string.IsNullOrEmpty(txtSysConnectionString.Text))
            {
                LicenseService.HasLicense = await CheckLicense();
                if (LicenseService.HasLicense)
                    Logger.Write("Ayarlar yüklendi.");
            }
        }

        /// <summary>
        /// UI ayarlarını Settings'den form alanlarına yükler
        /// </summary>
        private void LoadUISettings()
        {
            // Any exception is only logged, so a bad UI setting leaves the UI section partly
            // filled but does not stop the form from loading.
            try
            {
                // The host part of the UI address shown to the user falls back to "localhost" when
                // the network base address is null.
                var values = Network.BaseAddress ?? "localhost";
                if (string.IsNullOrEmpty(values))
                {
                    values = Network.BaseAddress ?? "localhost";
                    Settings.Instance.UISettings.IPAddress = values;
                    Settings.Instance.SaveChanges();
                }

                // A saved port is shown as is. When none is saved, the first combo item ("3000")
                // is selected, which also raises cmbUIPort_SelectedIndexChanged, and "3000" is
                // then saved explicitly.
                var uiPort = Settings.Instance.UISettings.Port;
                if (!string.IsNullOrEmpty(uiPort))
                {
                    cmbUIPort.Text = uiPort;
                }
                else
                {
                    cmbUIPort.SelectedIndex = 0;
                    Settings.Instance.UISettings.Port = "3000";
                    Settings.Instance.SaveChanges();
                }
                if (Settings.Instance.UISslSettings.UseSSL)
                {
                    string domainName = Settings.Instance.UISslSettings.DomainName;
                    txtUIAddress.Text = !string.IsNullOrEmpty(domainName)
                        ? "https://" + domainName
                        : "https://" + values;
                }
                else
                {
                    txtUIAddress.Text = "http://" + values;
                }
                // btnToggleUI is enabled only when the saved folder exists and contains
                // index.html. A missing folder disables it silently, and a folder without
                // index.html logs a message.
                var distPath = Settings.Instance.UISettings.DistPath;
                lblFileText.Text = distPath;
                if (!string.IsNullOrEmpty(distPath) && Directory.Exists(distPath))
                {
                    var indexHtmlPath = Path.Combine(distPath, "index.html");
                    if (File.Exists(indexHtmlPath))
                    {
                        btnToggleUI.Enabled = true;
                        Logger.Write($"UI klasörü yüklendi: {distPath}");
                    }
                    else
                    {
                        btnToggleUI.Enabled = false;
                        Logger.Write($"UI klasöründe index.html bulunamadı: {distPath}");
                    }
                }
                else
                {
                    btnToggleUI.Enabled = false;
                }

                // The UI status always starts as stopped here. The Load handler then calls
                // StartUIServer, and its events update the status.
                lblUIStatus.Text = "Durduruldu";
                lblUIStatus.ForeColor = Color.Gray;
                btnToggleUI.Text = "Başlat";
            }
            catch (Exception ex)
            {
                Logger.Write($"UI ayarları yüklenirken hata: {ex.Message}");
            }
        }

        /// <summary>
        /// Stores the running flag, repairs and normalizes the text, and records it in
        /// _lastServiceState for the auto-start loop. While the API runs, the database and port
        /// controls are locked so they cannot change under a live server.
        /// </summary>
        private void UpdateUIState(string state, bool isRunning)
        {
            _isRunning = isRunning;
            // When the text contains '?', its characters are turned into ISO-8859-1 bytes and
            // those bytes are decoded as UTF-8.
            if (state.Contains("?"))
            {
                byte[] bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(state);
                state = System.Text.Encoding.UTF8.GetString(bytes);
            }
            state = NormalizeServiceStateText(state);
            _lastServiceState = state;
            lblStatus.Text = state;
            lblStatus.ForeColor = isRunning ? ServiceRunningColor : Color.Gray;
            // A new bold Font is built from the current one on every state change.
            lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
            lblStatus.Cursor = Cursors.Default;

            btnSysDbConfig.Enabled = !isRunning;
            cmbLocalPort.Enabled = !isRunning;
            btnToggleService.Text = _isRunning ? "Durdur" : "Başlat";

            // Pumps pending messages so the label and button repaint before the event raiser
            // continues.
            Application.DoEvents();
        }

        /// <summary>
        /// Text without U+FFFD or '◆' is returned unchanged. Otherwise, fragment tests map it to
        /// one of three canonical labels, checked in order, and text that matches none is returned
        /// as received.
        /// </summary>
        private static string NormalizeServiceStateText(string state)
        {
            if (!state.Contains('�') && !state.Contains('◆'))
                return state;

            // The 12-character cap keeps a longer starting message, which also contains "al" and
            // "yor", from being taken for the running state. Such a message falls through to the
            // next rule because it carries "...".
            if (state.Contains("al") && state.Contains("yor") && state.Length <= 12)
                return "Çalışıyor";
            if (state.Contains("Balat") && state.Contains("yor") && state.Contains("..."))
                return "Başlatılıyor...";
            if (state.Contains("lamad") || state.Contains("Balatlamad"))
                return "Başlatılamadı";

            return state;
        }

        /// <summary>
        /// Prepends the message, so the newest line is on top. The whole text is rebuilt on every
        /// call, so each call costs more as the log grows.
        /// </summary>
        private void AddLog(string e)
        {
            txtLog.Text = e + txtLog.Text;
            Application.DoEvents();
        }

        /// <summary>
        /// Saves whatever text the box holds, even when SSL is on. Ports typed rather than picked
        /// from the list are saved by ToggleService when the API starts.
        /// </summary>
        private void cmbLocalPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Instance.ServiceSettings.LocalPort = cmbLocalPort.Text;
            Settings.Instance.SaveChanges();
        }

        /// <summary>
        /// Blank input is saved as null, so the next load falls back to the network base address
        /// instead of an empty address.
        /// </summary>
        private void txtLocalAddress_Leave(object sender, EventArgs e)
        {
            var value = txtLocalAddress.Text.Trim();
            Settings.Instance.ServiceSettings.BaseAddress = string.IsNullOrWhiteSpace(value) ? null : value;
            Settings.Instance.SaveChanges();
        }

        /// <summary>
        /// The dialog edits a clone. A null result, as on cancel, leaves the stored settings
        /// untouched.
        /// </summary>
        private void btnDbConfig_Click(object sender, EventArgs e)
        {
            DbSettings settings = DbConfig.UpdateSettings("ZensaRo Veritabanı", Settings.Instance.DbSettings.Clone());
            if (settings is not null)
            {
                Settings.Instance.DbSettings = settings;
                Settings.Instance.SaveChanges();
                Logger.Write("Veritabanı ayarları güncellendi.");
            }
        }

        /// <summary>
        /// Works like btnDbConfig_Click on the system database settings and also refreshes the
        /// displayed connection string. UpdateUIState disables this button while the API runs.
        /// </summary>
        private void btnSysDbConfig_Click(object sender, EventArgs e)
        {
            DbSettings settings = DbConfig.UpdateSettings("Flap Veritabanı", Settings.Instance.SysDbSettings.Clone());
            if (settings is not null)
            {
                Settings.Instance.SysDbSettings = settings;
                Settings.Instance.SaveChanges();
                txtSysConnectionString.Text = Settings.Instance.SysDbSettings.DisplayedConnectionString;
                Logger.Write("Sistem veritabanı ayarları güncellendi.");
            }
        }

        /// <summary>
        /// Empty database settings block a start and reset the display to the stopped state, even
        /// if it was showing something else.
        /// </summary>
        private void btnToggleService_Click(object sender, EventArgs e)
        {
            if (Settings.Instance.SysDbSettings.IsEmpty)
            {
                MessageBox.Show("Servisi başlatmak için veritabanı ayarlarını tamamlayın.");
                UpdateUIState("Durduruldu", false);
                return;
            }
            ToggleService();
        }

        /// <summary>
        /// Starts or stops the API depending on _isRunning. The license check comes before the
        /// re-entrancy guard, so an unlicensed click never locks the button. Both branches hand the
        /// real work to a background task and return without waiting for it.
        /// </summary>
        private void ToggleService()
        {
            if (!LicenseService.HasLicense)
            {
                MessageBox.Show("Geçerli bir lisans anahtarınız yok. Lütfen lisans anahtarı edinin.", "Lisans Uyarısı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (_inProgress) return;

            _inProgress = true;
            // The button is disabled while the request is issued. The finally block re-enables it,
            // even after an early return for a bad port.
            btnToggleService.Enabled = false; // Etkileşim kilitli
            Application.DoEvents();

            try
            {
                if (_isRunning)
                {
                    // The stop is started and not awaited. _isRunning changes only when RestApi
                    // reports a new state, not here.
                    _ = Task.Run(RestApi.StopAsync);
                    txtLocalAddress.ReadOnly = false;
                }
                else
                {
                    // The port must parse and fall within 1 to 65535. For example, "5025" passes,
                    // while "70000", "0" or "abc" show a warning and stop the start.
                    if (!int.TryParse(cmbLocalPort.Text, out var port) || port <= 0 || port > 65535)
                    {
                        MessageBox.Show("Lütfen 1-65535 aralığında geçerli bir API portu girin.", "Geçersiz API Portu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // FlapService3: tek bir veritabanı kullanılıyor, iki istemci metodu da geriye dönük uyum için hâlâ ayrı çağırıyor.
                    var flapConn = Settings.Instance.SysDbSettings.ConnectionString;

                    // SSL ayarlarını ayarlardan al
                    bool useSSL = Settings.Instance.SslSettings.UseSSL;
                    string certificatePath = Settings.Instance.SslSettings.CertificatePath;
                    string certificatePassword = Settings.Instance.SslSettings.CertificatePassword;
                    string domainName = Settings.Instance.SslSettings.DomainName;

                    // Domain hosts dosyasına eklenecek mi kontrol et
                    if (useSSL && !string.IsNullOrEmpty(domainName) && domainName != "localhost")
                    {
                        if (!ZensaRo.Option.Classes.HostsFileManager.IsDomainInHosts(domainName))
                        {
                            Logger.Write($"[API] Domain hosts dosyasında bulunamadı, ekleniyor: {domainName}");
                            if (ZensaRo.Option.Classes.HostsFileManager.AddDomainToHosts(domainName))
                            {
                                Logger.Write($"[API] ✓ Domain hosts dosyasına eklendi: {domainName}");
                            }
                            else
                            {
                                Logger.Write($"[API] ⚠ Domain hosts dosyasına eklenemedi (yönetici yetkisi gerekli)");
                                Logger.Write($"[API] Manuel olarak ekleyin: C:\\Windows\\System32\\drivers\\etc\\hosts");
                                Logger.Write($"[API]   127.0.0.1       {domainName}");
                                Logger.Write($"[API]   ::1             {domainName}");
                            }
                        }
                        else
                        {
                            Logger.Write($"[API] ✓ Domain hosts dosyasında mevcut: {domainName}");
                        }
                    }

                    // The one port box is saved to HttpsPort or LocalPort depending on the SSL
                    // mode, matching how StartSettingsAsync fills it.
                    if (useSSL) { Settings.Instance.SslSettings.HttpsPort = port.ToString(); }
                    else { Settings.Instance.ServiceSettings.LocalPort = port.ToString(); }
                    Settings.Instance.SaveChanges();

                    // Self-signed sertifika oluştur (gerekirse)
                    if (useSSL && Settings.Instance.SslSettings.AutoGenerateSelfSigned)
                    {
                        // A certificate is created only when auto-generation is on and the stored
                        // path is empty or points to no file. The file name is the domain with
                        // dots replaced by underscores plus "_api_cert.pfx", under a Certificates
                        // folder in the startup path; "localhost" gives "localhost_api_cert.pfx".
                        if (string.IsNullOrEmpty(certificatePath) || !File.Exists(certificatePath))
                        {
                            try
                            {
                                string certDomain = !string.IsNullOrEmpty(domainName) ? domainName : (Network.BaseAddress ?? "localhost");
                                string safeFileName = certDomain.Replace(".", "_") + "_api_cert.pfx";
                                certificatePath = Path.Combine(Application.StartupPath, "Certificates", safeFileName);

                                Directory.CreateDirectory(Path.GetDirectoryName(certificatePath));

                                if (string.IsNullOrEmpty(certificatePassword))
                                {
                                    // With no stored password, a new GUID in "N" format (32 hex
                                    // digits) becomes the password and is saved with the
                                    // certificate path.
                                    certificatePassword = Guid.NewGuid().ToString("N");
                                    Settings.Instance.SslSettings.CertificatePassword = certificatePassword;
                                }

                                Logger.Write($"[API] Self-signed sertifika oluşturuluyor: {certDomain}");
                                // The path returned by the certificate manager is the one stored
                                // and passed to the server, not the path built above.
                                certificatePath = SslCertificateManager.CreateSelfSignedCertificate(certDomain, certificatePassword, certificatePath, 5);
                                Settings.Instance.SslSettings.CertificatePath = certificatePath;
                                Settings.Instance.SaveChanges();
                                Logger.Write($"[API] Self-signed sertifika oluşturuldu");
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteException(ex);
                                Logger.Write($"[API] Self-signed sertifika oluşturulamadı, HTTP ile başlatılıyor");
                                // A failed certificate switches only this start to HTTP. The
                                // stored UseSSL setting stays on.
                                useSSL = false;
                            }
                        }
                    }

                    // The start task is not awaited, so the catch below covers only the setup
                    // steps above. The outcome of the start is reported through RestApi state
                    // events.
                    _ = Task.Run(async () =>
                    {
                        await RestApi.StartAsync(port, flapConn, flapConn,
                            useSSL, certificatePath, certificatePassword, domainName);
                    });
                    txtLocalAddress.ReadOnly = true;
                    // The window goes to the tray as soon as the start has been issued, before the
                    // API reports that it is running.
                    Hide();
                }
            }
            catch (Exception ex)
            {
                // Setup failures are logged and shown, the address box is unlocked, and the
                // display is reset to stopped.
                Logger.Write($"Hata: {ex.Message}");
                MessageBox.Show(ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtLocalAddress.ReadOnly = false;
                UpdateUIState("Durduruldu", false);
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the guard and the
                // button are always released.
                _inProgress = false;
                btnToggleService.Enabled = true;
                Application.DoEvents();
            }
        }

        private void lblStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The relative file name resolves against the process working directory. Any failure to
        /// open it is reported in a message box.
        /// </summary>
        private void btnShowLogHistory_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("ZensaRo.txt");
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Log dosyası açılamadı: {ex.Message}", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both radio buttons share this handler. The static test-print flag is true only while
        /// radioTest is checked.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            PrintServiceClient.TestPrint = radioTest.Checked;
        }

        /// <summary>
        /// Each call opens a new database wrapper and asks LicenseService to load the license into
        /// its static state. The result is true only when a license exists and its FlapApi flag is
        /// set. Callers assign the result to HasLicense, so a license without that flag counts as
        /// no license.
        /// </summary>
        private async Task<bool> CheckLicense()
        {
            var sysDb = new FlapDb();
            var license = new LicenseService(sysDb.Connection);
            await license.GetLicenseAsync();

            if (!LicenseService.HasLicense)
            {
                // Clears the flag when there is no license, so no FlapApi value from an earlier
                // check remains.
                LicenseService.LicenseDetails.FlapApi = false;
                return false;
            }

            if (LicenseService.LicenseDetails.FlapApi)
            {
                Logger.Write("FLAP API LISANSI VAR (V3M048)");
                return true;
            }

            return false;
        }
        /// <summary>
        /// Opened from the tray menu. It shows the form and brings it back from the minimized state
        /// that ServerConfig_Resize hid.
        /// </summary>
        private void ShowForm_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Minimizing hides the window completely. Only the tray icon remains, and its menu can
        /// show the window again.
        /// </summary>
        private void ServerConfig_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// _exiting must be set before Application.Exit, or ServerConfig_FormClosing would cancel
        /// the close. The tray icon is hidden first so it does not remain in the notification area
        /// after exit.
        /// </summary>
        private void ExitApp_Click(object sender, EventArgs e)
        {
            _exiting = true;
            notifyIcon1.Visible = false;
            Application.DoEvents(); // Bekleyen tüm işlemleri tamamla
            Application.Exit();
        }

        /// <summary>
        /// Any close not started by ExitApp_Click is cancelled and turned into a minimize, which
        /// ServerConfig_Resize then turns into hiding in the tray.
        /// </summary>
        private void ServerConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_exiting) return;
            e.Cancel = true;
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// One button logs in and out. Logout also clears both credential boxes, and
        /// UpdatePermissionUI runs after either path to match the panels to _loggedIn.
        /// </summary>
        private async void btnLogin_Click(object sender, EventArgs e)
        {
            if (_loggedIn)
            {
                Logout();
                txtUserName.Text = "";
                txtPassword.Text = "";
            }
            else
            {
                await LoginAsync();
            }
            UpdatePermissionUI();
        }

        /// <summary>
        /// Forgets the loaded users and permissions; UpdatePermissionUI then hides their panels.
        /// </summary>
        private void Logout()
        {
            _loggedIn = false;
            userList.Items.Clear();
            _selectedPermissions = new MobilePermissions();
        }

        /// <summary>
        /// The user and permission panels appear only when logged in. Selecting index 0 raises
        /// userList_SelectedIndexChanged, which loads the default entry's permissions.
        /// </summary>
        private void UpdatePermissionUI()
        {
            userListGroup.Visible = _loggedIn;
            permissionsGroup.Visible = _loggedIn;
            txtUserName.Enabled = !_loggedIn;
            txtPassword.Enabled = !_loggedIn;
            btnLogin.Text = _loggedIn ? "Çıkış" : "Giriş";
            if (_loggedIn && userList.Visible)
            {
                if (userList.Items.Count > 0)
                    userList.SelectedIndex = 0;
                userList.Focus();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Only the user name "admin" passes the local checks. The database login and user query
        /// follow, and a failed login through any exception other than ArgumentException shows the
        /// generic error box.
        /// </summary>
        private async Task LoginAsync()
        {
            try
            {
                // The pattern rejects both null and whitespace-only names with one
                // ArgumentException.
                if (txtUserName.Text is not { } userName || string.IsNullOrWhiteSpace(userName))
                    throw new ArgumentException("Kullanıcı adı geçersiz");
                if (userName != "admin")
                    throw new ArgumentException("Yalnızca yönetici yetkilendirme yapabilir.");
                if (string.IsNullOrWhiteSpace(txtPassword.Text))
                    throw new ArgumentException("Parola geçersiz");

                using var sysDb = new FlapDb();
                var permissions = new MobilePermissionService(sysDb.Connection);
                // After ConfigureAwait(false), the rest of this method may run on a pool thread,
                // which is why the list update below checks InvokeRequired.
                await permissions.LoginAsync(txtUserName.Text, txtPassword.Text).ConfigureAwait(false);

                var users = await permissions.GetUsersAsync().ConfigureAwait(false);
                // The default entry is always placed first, at index 0, and users with a null name
                // appear under a placeholder instead of being dropped.
                var list = new List<string> { "<Varsayılan>" };
                list.AddRange(users.Select(i => i.UserName ?? "<Bilinmeyen Kullanıcı>"));

                if (userList.InvokeRequired)
                {
                    userList.Invoke(new Action(() =>
                    {
                        userList.Items.Clear();
                        userList.Items.AddRange(list.ToArray());
                    }));
                }
                else
                {
                    userList.Items.Clear();
                    userList.Items.AddRange(list.ToArray());
                }


                // The flag is set only after the user list has been filled, so a failure in the
                // steps above leaves the form logged out.
                _loggedIn = true;
                await LoadPermissionsAsync().ConfigureAwait(false);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ex.Message, "Giriş Hatası", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Beklenmeyen bir hata oluştu:\n{ex.Message}", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Reads the selected entry on the UI thread and fetches that user's permissions. Any error
        /// shows a message, logs it and falls back to a new MobilePermissions. The finally block
        /// always refreshes the checkboxes, whatever the outcome.
        /// </summary>
        private async Task LoadPermissionsAsync()
        {
            int? selectedIndex = 0;
            string? selectedUser = null;
            try
            {
                selectedUser = null;
                selectedIndex = 0;
                userList.Invoke(new Action(() =>
                {
                    // An exception thrown inside Invoke comes back to this method and is handled
                    // by its catch, like a database error.
                    if (userList.Items.Count == 0)
                        throw new Exception($"Tanımlı kullanıcı yok.");
                    // With no selection (SelectedIndex -1), Math.Max turns the index into 0, so
                    // the default entry is loaded.
                    selectedIndex = Math.Max(userList.SelectedIndex, 0);
                    selectedUser = userList.Items[selectedIndex.Value]?.ToString();
                }));

                using var sysDb = new FlapDb();
                var permissions = new MobilePermissionService(sysDb.Connection);

                // A null entry text is sent as an empty user name, not as null.
                var userPermissions = await permissions.GetPermissionsAsync(selectedUser ?? "").ConfigureAwait(false);
                _selectedPermissions = userPermissions;
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Logger.WriteException(ex);
                _selectedPermissions = new MobilePermissions();
                return;
            }
            finally
            {
                LoadPermissionsUI();
            }
        }

        /// <summary>
        /// Holds _loadingPermissions for the whole refresh, so ticking items here does not write
        /// them back through permissionsList_ItemCheck. Changing chkIsMobileUser still raises
        /// chkIsMobileUser_CheckedChanged, which the flag does not gate.
        /// </summary>
        private void LoadPermissionsUI()
        {
            _loadingPermissions = true;
            try
            {
                // A null permission set is reported through the catch below, and the checkboxes
                // keep their previous state.
                if (_selectedPermissions is null)
                    throw new Exception("Ayarlar yüklenemedi.");

                if (chkIsMobileUser.InvokeRequired)
                    chkIsMobileUser.Invoke(new Action(() => chkIsMobileUser.Checked = _selectedPermissions.IsMobileUser));
                else
                    chkIsMobileUser.Checked = _selectedPermissions.IsMobileUser;

                // Indices 0 to 11 must match the designer item order and the switch in
                // permissionsList_ItemCheck. Moving an item in one place without the others would
                // show or write the wrong permission.
                SetChecked(0, _selectedPermissions.AllowCancelTable);
                SetChecked(1, _selectedPermissions.AllowTransferTable);
                SetChecked(2, _selectedPermissions.AllowCollectPayment);
                SetChecked(3, _selectedPermissions.AllowPrintCheck);
                SetChecked(4, _selectedPermissions.AllowChangePrice);
                SetChecked(5, _selectedPermissions.AllowDiscount);
                SetChecked(6, _selectedPermissions.AllowOfferTreat);
                SetChecked(7, _selectedPermissions.AllowCancel);
                SetChecked(8, _selectedPermissions.AllowCancelPrinted);
                SetChecked(9, _selectedPermissions.AllowViewQuantity);
                SetChecked(10, _selectedPermissions.AllowManageAllTables);
                SetChecked(11, _selectedPermissions.AllowReprint);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                _loadingPermissions = false;
            }
        }

        /// <summary>
        /// Marshals the tick to the UI thread when needed. Any failure, such as an index outside
        /// the list, is ignored, and messages are still pumped in finally.
        /// </summary>
        private void SetChecked(int key, bool value)
        {
            try
            {
                if (permissionsList.InvokeRequired)
                    permissionsList.Invoke(new Action(() => permissionsList.SetItemChecked(key, value)));
                else
                    permissionsList.SetItemChecked(key, value);
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Maps the clicked item's index to its database key and writes the new state for the
        /// selected user, or for the default entry at index 0. For example, index 4 writes
        /// "FiyatDegistirebilsin". An index outside 0 to 11 throws "Yetki yok!".
        /// </summary>
        private async void permissionsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Ticks made by LoadPermissionsUI must not be written back to the database.
            if (_loadingPermissions) return;

            try
            {

                string? setting = null;
                switch (e.Index)
                {
                    case 0: setting = "MasaIptalEdebilsin"; break;
                    case 1: setting = "MasaAktarabilsin"; break;
                    case 2: setting = "HesapAlabilsin"; break;
                    case 3: setting = "HesapYazdirabilsin"; break;
                    case 4: setting = "FiyatDegistirebilsin"; break;
                    case 5: setting = "IndirimYapabilsin"; break;
                    case 6: setting = "IkramYapabilsin"; break;
                    case 7: setting = "IptalEdebilsin"; break;
                    case 8: setting = "YazdirilaniIptalEdebilsin"; break;
                    case 9: setting = "MiktarGorebilsin"; break;
                    case 10: setting = "TumMasalaraMudehaleEdebilsin"; break;
                    case 11: setting = "TekrarYazdirabilsin"; break;
                }
                if (setting is null)
                    throw new Exception("Yetki yok!");

                using var sysDb = new FlapDb();
                var permissions = new MobilePermissionService(sysDb.Connection);
                // ItemCheck is raised before the tick changes, so e.NewValue, not the list's
                // current state, holds the value to save.
                await permissions.SetPermissionAsync(setting, e.NewValue == CheckState.Checked, userList.Items[userList.SelectedIndex].ToString()).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // On failure, e.NewValue is set back to e.CurrentValue, the error is logged and a
                // message is shown.
                e.NewValue = e.CurrentValue;
                Logger.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Puts the selected name in the panel caption and sets the copy button's text. The button
        /// is shown only for real users, because the later assignment hides it for the default
        /// entry at index 0. Then the permissions are reloaded.
        /// </summary>
        private async void userList_SelectedIndexChanged(object sender, EventArgs e)
        {
            var hasSelection = userList.SelectedIndex >= 0;
            permissionsGroup.Visible = hasSelection;
            permissionsGroup.Text = hasSelection ? $"Yetkiler ({userList.Items[userList.SelectedIndex]})" : "Yetkiler";
            btnCopyPermissions.Visible = hasSelection;
            btnCopyPermissions.Text = userList.SelectedIndex == 0 ? "Tüm Kullanıcılara Kopyala" : "Varsayılandan Kopyala";
            btnCopyPermissions.Visible = userList.SelectedIndex > 0;
            await LoadPermissionsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// From the default entry, the permissions are copied to every user. From any other entry,
        /// the default's permissions are copied onto that user on a pool thread.
        /// </summary>
        private void btnCopyPermissions_Click(object sender, EventArgs e)
        {
            if (userList.SelectedIndex == 0)
                CopyToAllUsers();
            else
                _ = Task.Run(CopyFromDefault);
        }

        /// <summary>
        /// Reads the target name and the default entry's name through Invoke, then writes each
        /// default permission key onto the target one call at a time. A failure partway through
        /// leaves the keys already written in place. "MobilKullanici" is not among the keys copied.
        /// </summary>
        private async Task CopyFromDefault()
        {
            string? userName = null;
            string? defaultUserName = null;
            try
            {
                userName = null;
                defaultUserName = null;

                using var sysDb = new FlapDb();
                var permissions = new MobilePermissionService(sysDb.Connection);

                if (userList.InvokeRequired)
                {
                    userList.Invoke(new Action(() =>
                    {
                        userName = userList.Items[userList.SelectedIndex].ToString();
                        defaultUserName = userList.Items[0].ToString();
                    }));
                }
                else
                {
                    userName = userList.Items[userList.SelectedIndex].ToString();
                    defaultUserName = userList.Items[0].ToString();
                }

                // Leaves early when either name could not be read, and the finally block then
                // redraws the existing permissions.
                if (userName is null || defaultUserName is null)
                    return;

                var defaultPermissions = await permissions.GetPermissionsAsync(defaultUserName);
                await permissions.SetPermissionAsync("MasaIptalEdebilsin", defaultPermissions.AllowCancelTable, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("MasaAktarabilsin", defaultPermissions.AllowTransferTable, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("HesapAlabilsin", defaultPermissions.AllowCollectPayment, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("HesapYazdirabilsin", defaultPermissions.AllowPrintCheck, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("FiyatDegistirebilsin", defaultPermissions.AllowChangePrice, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("IndirimYapabilsin", defaultPermissions.AllowDiscount, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("FiyatDegistirebilsin", defaultPermissions.AllowChangePrice, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("IkramYapabilsin", defaultPermissions.AllowOfferTreat, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("IptalEdebilsin", defaultPermissions.AllowCancel, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("YazdirilaniIptalEdebilsin", defaultPermissions.AllowCancelPrinted, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("MiktarGorebilsin", defaultPermissions.AllowViewQuantity, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("TumMasalaraMudehaleEdebilsin", defaultPermissions.AllowManageAllTables, userName).ConfigureAwait(false);
                await permissions.SetPermissionAsync("TekrarYazdirabilsin", defaultPermissions.AllowReprint, userName).ConfigureAwait(false);

                // Puts the copied defaults into the shared field so the LoadPermissionsUI call in
                // finally shows them.
                _selectedPermissions = defaultPermissions;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                LoadPermissionsUI();
            }
        }

        /// <summary>
        /// The default entry's permissions written onto every listed user, key by key as
        /// CopyFromDefault does for one user ("MobilKullanici" is not copied).
        /// </summary>
        private async Task CopyToAllUsers()
        {
            try
            {
                var names = userList.Items.Cast<object>().Select(i => i.ToString()).ToList();
                using var sysDb = new FlapDb();
                var permissions = new MobilePermissionService(sysDb.Connection);
                var d = await permissions.GetPermissionsAsync(names[0]);
                (string Key, bool Value)[] values =
                {
                    ("MasaIptalEdebilsin", d.AllowCancelTable), ("MasaAktarabilsin", d.AllowTransferTable),
                    ("HesapAlabilsin", d.AllowCollectPayment), ("HesapYazdirabilsin", d.AllowPrintCheck),
                    ("FiyatDegistirebilsin", d.AllowChangePrice), ("IndirimYapabilsin", d.AllowDiscount),
                    ("IkramYapabilsin", d.AllowOfferTreat), ("IptalEdebilsin", d.AllowCancel),
                    ("YazdirilaniIptalEdebilsin", d.AllowCancelPrinted), ("MiktarGorebilsin", d.AllowViewQuantity),
                    ("TumMasalaraMudehaleEdebilsin", d.AllowManageAllTables), ("TekrarYazdirabilsin", d.AllowReprint)
                };
                foreach (var userName in names.Skip(1))
                    foreach (var (key, value) in values)
                        await permissions.SetPermissionAsync(key, value, userName);
                Logger.Write("Varsayılan yetkiler tüm kullanıcılara kopyalandı.");
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The permission list is visible only for mobile users. When a user is selected, the flag
        /// is saved: on the UI thread the call blocks until the write completes, and any exception
        /// is swallowed.
        /// </summary>
        private void chkIsMobileUser_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                permissionsList.Visible = chkIsMobileUser.Checked;
                Application.DoEvents();
                if (userList.SelectedIndex < 0)
                    return;

                if (chkIsMobileUser.InvokeRequired)
                    chkIsMobileUser.Invoke(new Action(async () => await SetIsMobileUser()));
                else
                    SetIsMobileUser().ConfigureAwait(false).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Writes the "MobilKullanici" key for the text of the selected entry, using the checkbox
        /// state at the time of the call.
        /// </summary>
        private async Task SetIsMobileUser()
        {
            using var sysDb = new FlapDb();
            var permissions = new MobilePermissionService(sysDb.Connection);
            await permissions.SetPermissionAsync("MobilKullanici", chkIsMobileUser.Checked, userList.Items[userList.SelectedIndex].ToString()).ConfigureAwait(false);
        }

        private void btnSelectUIFolder_Click(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = "React build/dist klasörünü seçin (index.html içermeli)";
                folderBrowserDialog.ShowNewFolderButton = false;

                var currentPath = Settings.Instance.UISettings.DistPath;
                if (!string.IsNullOrEmpty(currentPath) && Directory.Exists(currentPath))
                {
                    folderBrowserDialog.SelectedPath = currentPath;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    var distPath = folderBrowserDialog.SelectedPath;
                    var indexHtmlPath = Path.Combine(distPath, "index.html");
                    if (!File.Exists(indexHtmlPath))
                    {
                        Logger.Write($"UI klasöründe index.html bulunamadı: {distPath}");
                    }
                    else
                    {
                        Settings.Instance.UISettings.DistPath = distPath;
                        lblFileText.Text = distPath;
                        Settings.Instance.SaveChanges();
                        var ipAddress = Settings.Instance.UISettings.IPAddress;
                        txtUIAddress.Text = $"http://{ipAddress}";
                        btnToggleUI.Enabled = true;

                        Logger.Write($"UI klasörü kaydedildi: {distPath}");
                    }
                }
            }
        }

        /// <summary>
        /// Stops or starts the UI server under the _inProgressUI guard, which finally releases.
        /// Before a start, it checks the folder, both ports and a clash with a running API. For
        /// example, a UI port of 5025 while the API runs on 5025 is refused.
        /// </summary>
        private void btnToggleUI_Click(object sender, EventArgs e)
        {
            try
            {
                // Lisans kontrolü
                if (!LicenseService.HasLicense)
                {
                    MessageBox.Show("Geçerli bir lisans anahtarınız yok. Lütfen lisans anahtarı edinin.", "Lisans Uyarısı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (_inProgressUI) return;
                _inProgressUI = true;

                // Stopping needs no validation. StopUIServer leaves the status and button updates
                // to UpdateUIServerState.
                if (_isUIRunning)
                {
                    StopUIServer();
                    txtUIAddress.ReadOnly = false;
                }
                else
                {
                    var distPath = Settings.Instance.UISettings.DistPath;
                    if (string.IsNullOrEmpty(distPath) || !Directory.Exists(distPath))
                    {
                        Logger.Write("UI başlatılamadı: önce UI klasörü seçilmeli.");
                        return;
                    }
                    if (!int.TryParse(cmbUIPort.Text, out var uiPort) || uiPort <= 0 || uiPort > 65535)
                    {
                        MessageBox.Show("Lütfen 1-65535 aralığında geçerli bir UI portu girin.", "Geçersiz UI Portu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (!int.TryParse(cmbLocalPort.Text, out var apiPort) || apiPort <= 0 || apiPort > 65535)
                    {
                        MessageBox.Show("Lütfen 1-65535 aralığında geçerli bir API portu girin.", "Geçersiz API Portu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // A clash is checked only while the API runs, so the same number is accepted
                    // when the API is stopped.
                    if (_isRunning && uiPort == apiPort)
                    {
                        MessageBox.Show($"UI portu ({uiPort}) API portu ({apiPort}) ile aynı olamaz!\n" +
                                      "Lütfen farklı bir port seçin.",
                                      "Port Çakışması", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    StartUIServer();
                    txtUIAddress.ReadOnly = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Write($"Hata: {ex.Message}");
                MessageBox.Show(ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtUIAddress.ReadOnly = false;
                UpdateUIServerState("Durduruldu", false);
            }
            finally
            {
                _inProgressUI = false;
                Application.DoEvents();
            }
        }

        private void cmbUIPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cmbUIPort.Text))
            {
                Settings.Instance.UISettings.Port = cmbUIPort.Text;
                Settings.Instance.SaveChanges();

                var ipAddress = Settings.Instance.UISettings.IPAddress;
                txtUIAddress.Text = $"http://{ipAddress}";

                Logger.Write($"UI portu değiştirildi: {cmbUIPort.Text}");
            }
        }

        /// <summary>
        /// The dialog starts from the current API SSL settings, and on OK its result replaces them
        /// and is saved. ToggleService reads them only when the API starts, so a running API keeps
        /// its old settings until restarted.
        /// </summary>
        private void btnApiSslConfig_Click(object sender, EventArgs e)
        {
            try
            {
                using (var sslForm = new SslConfigDialog(
                    "API SSL Yapılandırması",
                    Settings.Instance.SslSettings))
                {
                    if (sslForm.ShowDialog() == DialogResult.OK)
                    {
                        Settings.Instance.SslSettings = sslForm.SslSettings;
                        Settings.Instance.SaveChanges();

                        Logger.Write("API SSL ayarları güncellendi.");
                        MessageBox.Show(
                            "API SSL ayarları kaydedildi.\n\nDeğişikliklerin geçerli olması için API'yı yeniden başlatın.",
                            "Bilgi",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                MessageBox.Show(
                    $"SSL yapılandırma hatası:\n\n{ex.Message}",
                    "Hata",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same flow for the UI SSL settings. StartUIServer reads them at its next start.
        /// </summary>
        private void btnUISslConfig_Click(object sender, EventArgs e)
        {
            try
            {
                using (var sslForm = new SslConfigDialog(
                    "UI SSL Yapılandırması",
                    Settings.Instance.UISslSettings))
                {
                    if (sslForm.ShowDialog() == DialogResult.OK)
                    {
                        Settings.Instance.UISslSettings = sslForm.SslSettings;
                        Settings.Instance.SaveChanges();

                        Logger.Write("UI SSL ayarları güncellendi.");
                        MessageBox.Show(
                            "UI SSL ayarları kaydedildi.\n\nDeğişikliklerin geçerli olması için UI'yı yeniden başlatın.",
                            "Bilgi",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                MessageBox.Show(
                    $"SSL yapılandırma hatası:\n\n{ex.Message}",
                    "Hata",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the port, protocol and certificate settings, then starts the static file server
        /// on a pool task without awaiting it. The server always binds to "localhost"; the network
        /// base address is used only for the logged URLs and the certificate name.
        /// </summary>
        private void StartUIServer()
        {
            try
            {
                btnToggleUI.Enabled = false;
                Application.DoEvents();

                int uiPort;
                var distPath = (Settings.Instance.UISettings.DistPath ?? "").Trim();
                var ipAddress = Network.BaseAddress ?? "localhost";
                var bindingIpAddress = "localhost"; // Yalnızca localhost - güvenlik

                // SSL ayarlarını UI'dan al
                bool useSSL = Settings.Instance.UISslSettings.UseSSL;
                string certificatePath = "";
                string certificatePassword = "";
                string domainName = "";

                // With SSL, the port comes from the HttpsPort saved in the UI SSL dialog, not from
                // the combo box. An empty or non-numeric value makes int.Parse throw, which the
                // outer catch reports as "Başlatılamadı".
                if (useSSL)
                {
                    // SSL aktifken HTTPS port kullan
                    uiPort = int.Parse(Settings.Instance.UISslSettings.HttpsPort);
                    certificatePath = Settings.Instance.UISslSettings.CertificatePath;
                    certificatePassword = Settings.Instance.UISslSettings.CertificatePassword;
                    domainName = Settings.Instance.UISslSettings.DomainName;

                    // Self-signed sertifika oluştur (gerekirse)
                    if (Settings.Instance.UISslSettings.AutoGenerateSelfSigned &&
                        (string.IsNullOrEmpty(certificatePath) || !File.Exists(certificatePath)))
                    {
                        try
                        {
                            string domain = !string.IsNullOrEmpty(domainName) ? domainName : ipAddress;
                            // The "_ui_cert.pfx" suffix keeps this certificate apart from the
                            // API's "_api_cert.pfx" in the same Certificates folder.
                            string safeFileName = domain.Replace(".", "_") + "_ui_cert.pfx";
                            certificatePath = Path.Combine(Application.StartupPath, "Certificates", safeFileName);

                            Directory.CreateDirectory(Path.GetDirectoryName(certificatePath));

                            if (string.IsNullOrEmpty(certificatePassword))
                            {
                                certificatePassword = Guid.NewGuid().ToString("N");
                                Settings.Instance.UISslSettings.CertificatePassword = certificatePassword;
                            }

                            Logger.Write($"Self-signed sertifika oluşturuluyor: {domain}");
                            certificatePath = SslCertificateManager.CreateSelfSignedCertificate(domain, certificatePassword, certificatePath, 5);
                            Settings.Instance.UISslSettings.CertificatePath = certificatePath;
                            Settings.Instance.SaveChanges();
                            Logger.Write($"Self-signed sertifika oluşturuldu");
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteException(ex);
                            MessageBox.Show(
                                $"Self-signed sertifika oluşturulamadı:\n\n{ex.Message}\n\nHTTP ile başlatılıyor...",
                                "Uyarı",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            // After a failed certificate, this start falls back to HTTP on the
                            // saved HTTP port. The stored UI SSL setting stays on.
                            useSSL = false;
                            uiPort = int.Parse(Settings.Instance.UISettings.Port);
                        }
                    }
                }
                else
                {
                    // SSL devre dışı, HTTP port kullan
                    uiPort = int.Parse(cmbUIPort.Text);
                    // In HTTP mode, the port typed in the combo box is saved before the start.
                    Settings.Instance.UISettings.Port = cmbUIPort.Text;
                    Settings.Instance.SaveChanges();
                }

                // Each start gets a new server instance, whose log messages are forwarded with a
                // "[UI]" prefix.
                _reactServer = new StaticFileServer();
                _reactServer.OnLog += (sender, message) =>
                {
                    Logger.Write($"[UI] {message}");
                };

                // Errors from the start are caught inside the task. They are logged with the port,
                // IP, SSL flag, domain and folder, and the status is set to failed through Invoke.
                Task.Run(async () =>
                {
                    try
                    {
                        await _reactServer.StartAsync(uiPort, distPath, bindingIpAddress, useSSL,
                            certificatePath, certificatePassword, domainName);
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(
                            $"[UI] Web arayüzü başlatılırken hata oluştu.\r\n" +
                            $"  Hata Tipi : {ex.GetType().FullName}\r\n" +
                            $"  Mesaj     : {ex.Message}\r\n" +
                            $"  Port      : {uiPort}\r\n" +
                            $"  IP        : {ipAddress}\r\n" +
                            $"  SSL       : {useSSL}\r\n" +
                            $"  Domain    : {domainName}\r\n" +
                            $"  DistPath  : {distPath}"
                        );
                        Logger.WriteException(ex);

                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                UpdateUIServerState("Başlatılamadı", false);
                            }));
                        }
                    }
                });
                var normalizedProtocol = useSSL ? "https" : "http";
                Logger.Write($"UI başlatılıyor ({normalizedProtocol.ToUpper()}):");
                if (!string.IsNullOrEmpty(domainName))
                    Logger.Write($"  • {normalizedProtocol}://{domainName}:{uiPort}");
                Logger.Write($"  • {normalizedProtocol}://{ipAddress}:{uiPort}");
                if (useSSL)
                {
                    Logger.Write($"  • SSL Sertifika: {Path.GetFileName(certificatePath)}");
                }
            }
            catch (Exception ex)
            {
                Logger.Write($"UI başlatma hatası: {ex.Message}");
                MessageBox.Show(ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateUIServerState("Başlatılamadı", false);
            }
            finally
            {
                // The button is re-enabled however the setup ended. The final running state
                // arrives later through OnUIStateChange.
                btnToggleUI.Enabled = true;
            }
        }

        /// <summary>
        /// Waits at most 5 seconds for StopAsync and drops the server reference whether or not the
        /// stop finished in time. When no server is running, it only resets the display to stopped.
        /// </summary>
        private void StopUIServer()
        {
            try
            {
                btnToggleUI.Enabled = false;
                Application.DoEvents();

                if (_reactServer != null && _reactServer.IsRunning)
                {
                    Task.Run(async () => await _reactServer.StopAsync()).Wait(5000);
                    _reactServer = null;

                    Logger.Write("UI durduruldu.");
                }
                else
                {
                    UpdateUIServerState("Durduruldu", false);
                }
            }
            catch (Exception ex)
            {
                Logger.Write($"UI durdurma hatası: {ex.Message}");
                UpdateUIServerState("Durduruldu", false);
            }
        }

        /// <summary>
        /// Same marshalling pattern as StartUpdateUI, for the static file server's state event.
        /// </summary>
        private void StartUpdateUIServerState()
        {
            StaticFileServer.OnUIStateChange += (sender, args) =>
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<(string state, bool isRunning)>((s, e) => UpdateUIServerState(e.state, e.isRunning)), sender, args);
                    return;
                }

                UpdateUIServerState(args.status, args.isReady);
            };
        }

        /// <summary>
        /// Updates the UI running flag, the toggle button, the status label's style and the locked
        /// controls. A label text starting with 'B' stays gray even when isRunning is true, so a
        /// starting message shows as not yet running.
        /// </summary>
        private void UpdateUIServerState(string state, bool isRunning)
        {
            _isUIRunning = isRunning;

            // Buton metnini güncelle
            btnToggleUI.Text = isRunning ? "Durdur" : "Başlat";
            btnToggleUI.Enabled = true;

            // Durum etiketini güncelle
            if (state.Contains("??"))
            {
                // When the text contains "??", its characters are turned into bytes with
                // Encoding.Default and those bytes are decoded as UTF-8.
                byte[] bytes = System.Text.Encoding.Default.GetBytes(state);
                state = System.Text.Encoding.UTF8.GetString(bytes);
            }

            lblUIStatus.Text = state;

            if (isRunning && !lblUIStatus.Text.StartsWith('B'))
            {
                lblUIStatus.ForeColor = ServiceRunningColor;
                lblUIStatus.Font = new Font(lblUIStatus.Font, FontStyle.Bold | FontStyle.Underline);
                lblUIStatus.Cursor = Cursors.Hand;
            }
            else
            {
                lblUIStatus.ForeColor = Color.Gray;
                lblUIStatus.Font = new Font(lblUIStatus.Font, FontStyle.Bold);
                lblUIStatus.Cursor = Cursors.Default;
            }

            // UI kontrollerini yönet
            btnSelectUIFolder.Enabled = !isRunning;
            cmbUIPort.Enabled = !isRunning;

            Application.DoEvents();
        }

        /// <summary>
        /// base.OnFormClosing raises FormClosing, where ServerConfig_FormClosing cancels every
        /// close except the tray Exit. So the UI server is stopped here only on a real exit.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (e.Cancel)
                return;

            if (_isUIRunning)
            {
                StopUIServer();
            }
        }

        /// <summary>
        /// Opens the report settings modally, owned by this form.
        /// </summary>
        private void btnReportSettings_Click(object sender, EventArgs e)
        {
            using var form = new ReportSettingsForm();
            form.ShowDialog(this);
        }

        private void lblUIStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container, and with it the tray icon and its menu, before the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls and wires the event handlers. Checked values for
        /// radioButton1 and chkAutoStart are set before their handlers are attached, so no handler
        /// runs during construction. LoadAutoStartSetting later overwrites chkAutoStart under its
        /// guard.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerConfig));
            panel1 = new Panel();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            notifyIcon1 = new NotifyIcon(components);
            contextMenuStrip1 = new ContextMenuStrip(components);
            ShowForm = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            ExitApp = new ToolStripMenuItem();
            tab = new TabControl();
            pageSettings = new TabPage();
            groupBox3 = new GroupBox();
            btnToggleUI = new Button();
            lblUIStatus = new Label();
            label12 = new Label();
            groupBox6 = new GroupBox();
            btnUISslConfig = new Button();
            lblFileText = new Label();
            btnSelectUIFolder = new Button();
            cmbUIPort = new ComboBox();
            txtUIAddress = new TextBox();
            label11 = new Label();
            groupBoxReport = new GroupBox();
            btnReportSettings = new Button();
            groupBox5 = new GroupBox();
            radioTest = new RadioButton();
            radioButton1 = new RadioButton();
            groupBox4 = new GroupBox();
            lblStatus = new Label();
            btnToggleService = new Button();
            chkAutoStart = new CheckBox();
            label9 = new Label();
            groupBox2 = new GroupBox();
            btnApiSslConfig = new Button();
            cmbLocalPort = new ComboBox();
            txtLocalAddress = new TextBox();
            label7 = new Label();
            groupBox1 = new GroupBox();
            btnSysDbConfig = new Button();
            txtSysConnectionString = new TextBox();
            label5 = new Label();
            pageLog = new TabPage();
            loginGroup = new GroupBox();
            btnLogin = new Button();
            txtPassword = new TextBox();
            label8 = new Label();
            txtUserName = new TextBox();
            label10 = new Label();
            permissionsGroup = new GroupBox();
            btnCopyPermissions = new Button();
            chkIsMobileUser = new CheckBox();
            permissionsList = new CheckedListBox();
            userListGroup = new GroupBox();
            userList = new ListBox();
            txtLog = new RichTextBox();
            panel1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            tab.SuspendLayout();
            pageSettings.SuspendLayout();
            groupBoxReport.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            pageLog.SuspendLayout();
            loginGroup.SuspendLayout();
            permissionsGroup.SuspendLayout();
            userListGroup.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.BackColor = Color.FromArgb(13, 71, 161);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(5, 4, 5, 4);
            panel1.Name = "panel1";
            panel1.Size = new Size(1122, 128);
            panel1.TabIndex = 0;
            //
            // label3
            //
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 24F);
            label3.ForeColor = Color.White;
            label3.Location = new Point(996, 15);
            label3.Margin = new Padding(5, 0, 5, 0);
            label3.Name = "label3";
            label3.Size = new Size(125, 86);
            label3.TabIndex = 2;
            label3.Text = "🌐";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 8F);
            label2.ForeColor = Color.White;
            label2.Location = new Point(21, 70);
            label2.Margin = new Padding(5, 0, 5, 0);
            label2.Name = "label2";
            label2.Size = new Size(394, 30);
            label2.TabIndex = 1;
            label2.Text = "© 2025, Quanorex Bilgi Teknolojileri A.Ş. Flap Yazılım";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            label1.ForeColor = Color.White;
            label1.Location = new Point(21, 15);
            label1.Margin = new Padding(5, 0, 5, 0);
            label1.Name = "label1";
            label1.Size = new Size(287, 45);
            label1.TabIndex = 0;
            label1.Text = "Flap Servis";
            //
            // notifyIcon1
            //
            notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
            notifyIcon1.BalloonTipTitle = "Flap Servis";
            notifyIcon1.ContextMenuStrip = contextMenuStrip1;
            notifyIcon1.Icon = (Icon)resources.GetObject("notifyIcon1.Icon");
            notifyIcon1.Text = "Flap Servis 3.0";
            notifyIcon1.Visible = true;
            //
            // contextMenuStrip1
            //
            contextMenuStrip1.ImageScalingSize = new Size(20, 20);
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { ShowForm, toolStripSeparator1, ExitApp });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(432, 90);
            //
            // ShowForm
            //
            ShowForm.BackColor = SystemColors.Control;
            ShowForm.Font = new Font("Tahoma", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 162);
            ShowForm.Name = "ShowForm";
            ShowForm.Overflow = ToolStripItemOverflow.AsNeeded;
            ShowForm.Size = new Size(431, 40);
            ShowForm.Text = "Flap Servisi Aç";
            ShowForm.Click += ShowForm_Click;
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.ForeColor = SystemColors.ControlText;
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(428, 6);
            //
            // ExitApp
            //
            ExitApp.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 162);
            ExitApp.Name = "ExitApp";
            ExitApp.Size = new Size(431, 40);
            ExitApp.Text = "Çıkış";
            ExitApp.Click += ExitApp_Click;
            //
            // tab
            //
            tab.Controls.Add(pageSettings);
            tab.Controls.Add(pageLog);
            tab.Dock = DockStyle.Fill;
            tab.Margin = new Padding(5, 6, 5, 6);
            tab.Name = "tab";
            tab.SelectedIndex = 0;
            tab.TabIndex = 6;
            //
            // pageSettings
            //
            pageSettings.AutoScroll = true;
            pageSettings.Controls.Add(groupBoxReport);
            pageSettings.Controls.Add(groupBox3);
            pageSettings.Controls.Add(groupBox6);
            pageSettings.Controls.Add(groupBox5);
            pageSettings.Controls.Add(groupBox4);
            pageSettings.Controls.Add(groupBox2);
            pageSettings.Controls.Add(groupBox1);
            pageSettings.Location = new Point(8, 46);
            pageSettings.Margin = new Padding(5, 6, 5, 6);
            pageSettings.Name = "pageSettings";
            pageSettings.Padding = new Padding(5, 6, 5, 6);
            pageSettings.Size = new Size(1062, 883);
            pageSettings.TabIndex = 0;
            pageSettings.Text = "Ayarlar";
            pageSettings.UseVisualStyleBackColor = true;
            //
            // groupBox3
            //
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(btnToggleUI);
            groupBox3.Controls.Add(lblUIStatus);
            groupBox3.Controls.Add(label12);
            groupBox3.Location = new Point(18, 550);
            groupBox3.Margin = new Padding(4);
            groupBox3.Name = "groupBox3";
            groupBox3.Padding = new Padding(4);
            groupBox3.Size = new Size(1040, 106);
            groupBox3.TabIndex = 9;
            groupBox3.TabStop = false;
            groupBox3.ForeColor = Color.FromArgb(13, 71, 161);
            groupBox3.Text = "UI";
            //
            // btnToggleUI
            //
            btnToggleUI.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnToggleUI.Location = new Point(829, 38);
            btnToggleUI.Margin = new Padding(4);
            btnToggleUI.Name = "btnToggleUI";
            btnToggleUI.Size = new Size(195, 49);
            btnToggleUI.TabIndex = 5;
            btnToggleUI.Text = "Başlat";
            btnToggleUI.Click += btnToggleUI_Click;
            //
            // lblUIStatus
            //
            lblUIStatus.AutoSize = true;
            lblUIStatus.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblUIStatus.ForeColor = Color.Gray;
            lblUIStatus.Location = new Point(244, 47);
            lblUIStatus.Margin = new Padding(4, 0, 4, 0);
            lblUIStatus.Name = "lblUIStatus";
            lblUIStatus.Size = new Size(149, 32);
            lblUIStatus.TabIndex = 6;
            lblUIStatus.Text = "Durduruldu";
            lblUIStatus.Click += lblUIStatus_Click;
            //
            // label12
            //
            label12.AutoSize = true;
            label12.ForeColor = Color.FromArgb(13, 71, 161);
            label12.Location = new Point(10, 47);
            label12.Margin = new Padding(4, 0, 4, 0);
            label12.Name = "label12";
            label12.Size = new Size(171, 32);
            label12.TabIndex = 3;
            label12.Text = "Servis Durumu";
            //
            // groupBox6
            //
            groupBox6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox6.Controls.Add(btnUISslConfig);
            groupBox6.Controls.Add(lblFileText);
            groupBox6.Controls.Add(btnSelectUIFolder);
            groupBox6.Controls.Add(cmbUIPort);
            groupBox6.Controls.Add(txtUIAddress);
            groupBox6.Controls.Add(label11);
            groupBox6.Location = new Point(13, 400);
            groupBox6.Margin = new Padding(4);
            groupBox6.Name = "groupBox6";
            groupBox6.Padding = new Padding(4);
            groupBox6.Size = new Size(1040, 142);
            groupBox6.TabIndex = 7;
            groupBox6.TabStop = false;
            groupBox6.ForeColor = Color.FromArgb(13, 71, 161);
            groupBox6.Text = "UI Ağ";
            //
            // btnUISslConfig
            //
            btnUISslConfig.BackColor = Color.FromArgb(220, 240, 255);
            btnUISslConfig.FlatStyle = FlatStyle.Flat;
            btnUISslConfig.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            btnUISslConfig.ForeColor = Color.FromArgb(0, 100, 180);
            btnUISslConfig.Location = new Point(10, 87);
            btnUISslConfig.Margin = new Padding(4);
            btnUISslConfig.Name = "btnUISslConfig";
            btnUISslConfig.Size = new Size(195, 44);
            btnUISslConfig.TabIndex = 9;
            btnUISslConfig.Text = "🔒SSL Yapılandır";
            btnUISslConfig.UseVisualStyleBackColor = false;
            btnUISslConfig.Click += btnUISslConfig_Click;
            //
            // lblFileText
            //
            lblFileText.AutoSize = true;
            lblFileText.Font = new Font("Segoe UI", 7.875F, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblFileText.ForeColor = Color.Gray;
            lblFileText.Location = new Point(244, 92);
            lblFileText.Margin = new Padding(4, 0, 4, 0);
            lblFileText.Name = "lblFileText";
            lblFileText.Size = new Size(199, 30);
            lblFileText.TabIndex = 8;
            lblFileText.Text = "Dosya yolu seçilmedi";
            //
            // btnSelectUIFolder
            //
            btnSelectUIFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelectUIFolder.Location = new Point(958, 36);
            btnSelectUIFolder.Margin = new Padding(4);
            btnSelectUIFolder.Name = "btnSelectUIFolder";
            btnSelectUIFolder.Size = new Size(65, 49);
            btnSelectUIFolder.TabIndex = 3;
            btnSelectUIFolder.Text = "...";
            btnSelectUIFolder.Click += btnSelectUIFolder_Click;
            //
            // cmbUIPort
            //
            cmbUIPort.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmbUIPort.BackColor = SystemColors.Control;
            cmbUIPort.DropDownStyle = ComboBoxStyle.DropDown;
            cmbUIPort.FlatStyle = FlatStyle.Flat;
            cmbUIPort.FormattingEnabled = true;
            cmbUIPort.Items.AddRange(new object[] { "3000", "3001", "3002", "3003", "3443", "8080", "8081" });
            cmbUIPort.Location = new Point(822, 41);
            cmbUIPort.Margin = new Padding(4);
            cmbUIPort.Name = "cmbUIPort";
            cmbUIPort.Size = new Size(129, 40);
            cmbUIPort.TabIndex = 2;
            cmbUIPort.SelectedIndexChanged += cmbUIPort_SelectedIndexChanged;
            //
            // txtUIAddress
            //
            txtUIAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtUIAddress.Location = new Point(243, 41);
            txtUIAddress.Margin = new Padding(4);
            txtUIAddress.Name = "txtUIAddress";
            txtUIAddress.Size = new Size(570, 39);
            txtUIAddress.TabIndex = 1;
            //
            // label11
            //
            label11.AutoSize = true;
            label11.ForeColor = Color.FromArgb(13, 71, 161);
            label11.Location = new Point(10, 46);
            label11.Margin = new Padding(4, 0, 4, 0);
            label11.Name = "label11";
            label11.Size = new Size(109, 32);
            label11.TabIndex = 7;
            label11.Text = "UI Adresi";
            //
            // groupBoxReport
            //
            groupBoxReport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxReport.Controls.Add(btnReportSettings);
            groupBoxReport.Location = new Point(18, 778);
            groupBoxReport.Margin = new Padding(4);
            groupBoxReport.Name = "groupBoxReport";
            groupBoxReport.Padding = new Padding(4);
            groupBoxReport.Size = new Size(1034, 106);
            groupBoxReport.TabIndex = 10;
            groupBoxReport.TabStop = false;
            groupBoxReport.ForeColor = Color.FromArgb(13, 71, 161);
            groupBoxReport.Text = "Rapor Ayarları";
            //
            // btnReportSettings
            //
            btnReportSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnReportSettings.Location = new Point(12, 42);
            btnReportSettings.Margin = new Padding(4);
            btnReportSettings.Name = "btnReportSettings";
            btnReportSettings.Size = new Size(195, 49);
            btnReportSettings.TabIndex = 0;
            btnReportSettings.Text = "Rapor Ayarları";
            btnReportSettings.UseVisualStyleBackColor = true;
            btnReportSettings.Click += btnReportSettings_Click;
            //
            // groupBox5
            //
            groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox5.Controls.Add(radioTest);
            groupBox5.Controls.Add(radioButton1);
            groupBox5.Location = new Point(18, 664);
            groupBox5.Margin = new Padding(5, 4, 5, 4);
            groupBox5.Name = "groupBox5";
            groupBox5.Padding = new Padding(5, 4, 5, 4);
            groupBox5.Size = new Size(1034, 106);
            groupBox5.TabIndex = 6;
            groupBox5.TabStop = false;
            groupBox5.ForeColor = Color.FromArgb(13, 71, 161);
            groupBox5.Text = "Yazıcılar";
            //
            // radioTest
            //
            radioTest.AutoSize = true;
            radioTest.Location = new Point(352, 45);
            radioTest.Margin = new Padding(4, 3, 4, 3);
            radioTest.Name = "radioTest";
            radioTest.Size = new Size(232, 36);
            radioTest.TabIndex = 1;
            radioTest.Text = "Test yazıcızı (PDF)";
            radioTest.UseVisualStyleBackColor = true;
            radioTest.CheckedChanged += radioButton1_CheckedChanged;
            //
            // radioButton1
            //
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(12, 45);
            radioButton1.Margin = new Padding(4, 3, 4, 3);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(320, 36);
            radioButton1.TabIndex = 0;
            radioButton1.TabStop = true;
            radioButton1.Text = "Tanımlı yazıcılar (önerilen)";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += radioButton1_CheckedChanged;
            //
            // groupBox4
            //
            groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox4.Controls.Add(lblStatus);
            groupBox4.Controls.Add(btnToggleService);
            groupBox4.Controls.Add(chkAutoStart);
            groupBox4.Controls.Add(label9);
            groupBox4.Location = new Point(12, 286);
            groupBox4.Margin = new Padding(5, 4, 5, 4);
            groupBox4.Name = "groupBox4";
            groupBox4.Padding = new Padding(5, 4, 5, 4);
            groupBox4.Size = new Size(1031, 106);
            groupBox4.TabIndex = 5;
            groupBox4.TabStop = false;
            groupBox4.ForeColor = Color.FromArgb(13, 71, 161);
            groupBox4.Text = "Servis";
            //
            // lblStatus
            //
            lblStatus.AutoSize = true;
            lblStatus.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblStatus.ForeColor = Color.Gray;
            lblStatus.Location = new Point(243, 45);
            lblStatus.Margin = new Padding(5, 0, 5, 0);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(149, 32);
            lblStatus.TabIndex = 3;
            lblStatus.Text = "Durduruldu";
            lblStatus.Click += lblStatus_Click;
            //
            // btnToggleService
            //
            btnToggleService.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnToggleService.Location = new Point(824, 36);
            btnToggleService.Margin = new Padding(5, 4, 5, 4);
            btnToggleService.Name = "btnToggleService";
            btnToggleService.Size = new Size(195, 49);
            btnToggleService.TabIndex = 2;
            btnToggleService.TabStop = false;
            btnToggleService.Text = "Başlat";
            btnToggleService.UseVisualStyleBackColor = true;
            btnToggleService.Click += btnToggleService_Click;
            //
            // chkAutoStart
            //
            chkAutoStart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkAutoStart.AutoSize = true;
            chkAutoStart.Checked = true;
            chkAutoStart.CheckState = CheckState.Checked;
            chkAutoStart.Location = new Point(420, 45);
            chkAutoStart.Margin = new Padding(5, 4, 5, 4);
            chkAutoStart.Name = "chkAutoStart";
            chkAutoStart.Size = new Size(390, 36);
            chkAutoStart.TabIndex = 4;
            chkAutoStart.Text = "Windows açılınca otomatik başlat";
            chkAutoStart.UseVisualStyleBackColor = true;
            chkAutoStart.CheckedChanged += chkAutoStart_CheckedChanged;
            //
            // label9
            //
            label9.AutoSize = true;
            label9.ForeColor = Color.FromArgb(13, 71, 161);
            label9.Location = new Point(9, 45);
            label9.Margin = new Padding(5, 0, 5, 0);
            label9.Name = "label9";
            label9.Size = new Size(171, 32);
            label9.TabIndex = 0;
            label9.Text = "Servis Durumu";
            //
            // groupBox2
            //
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(btnApiSslConfig);
            groupBox2.Controls.Add(cmbLocalPort);
            groupBox2.Controls.Add(txtLocalAddress);
            groupBox2.Controls.Add(label7);
            groupBox2.Location = new Point(12, 131);
            groupBox2.Margin = new Padding(5, 4, 5, 4);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new Padding(5, 4, 5, 4);
            groupBox2.Size = new Size(1040, 147);
            groupBox2.TabIndex = 3;
            groupBox2.TabStop = false;
            groupBox2.ForeColor = Color.FromArgb(13, 71, 161);
            groupBox2.Text = "Ağ";
            //
            // btnApiSslConfig
            //
            btnApiSslConfig.BackColor = Color.FromArgb(255, 240, 220);
            btnApiSslConfig.FlatStyle = FlatStyle.Flat;
            btnApiSslConfig.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            btnApiSslConfig.ForeColor = Color.FromArgb(180, 100, 0);
            btnApiSslConfig.Location = new Point(9, 90);
            btnApiSslConfig.Margin = new Padding(4);
            btnApiSslConfig.Name = "btnApiSslConfig";
            btnApiSslConfig.Size = new Size(195, 46);
            btnApiSslConfig.TabIndex = 10;
            btnApiSslConfig.Text = "🔒 SSL Yapılandır";
            btnApiSslConfig.UseVisualStyleBackColor = false;
            btnApiSslConfig.Click += btnApiSslConfig_Click;
            //
            // cmbLocalPort
            //
            cmbLocalPort.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmbLocalPort.BackColor = SystemColors.Control;
            cmbLocalPort.DropDownStyle = ComboBoxStyle.DropDown;
            cmbLocalPort.FlatStyle = FlatStyle.Flat;
            cmbLocalPort.FormattingEnabled = true;
            cmbLocalPort.Items.AddRange(new object[] { "5025", "5035", "5045", "5055", "5443", "443" });
            cmbLocalPort.Location = new Point(833, 42);
            cmbLocalPort.Margin = new Padding(5, 4, 5, 4);
            cmbLocalPort.Name = "cmbLocalPort";
            cmbLocalPort.Size = new Size(191, 40);
            cmbLocalPort.TabIndex = 2;
            cmbLocalPort.TabStop = false;
            cmbLocalPort.SelectedIndexChanged += cmbLocalPort_SelectedIndexChanged;
            //
            // txtLocalAddress
            //
            txtLocalAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtLocalAddress.Location = new Point(243, 41);
            txtLocalAddress.Margin = new Padding(5, 4, 5, 4);
            txtLocalAddress.Name = "txtLocalAddress";
            txtLocalAddress.Size = new Size(576, 39);
            txtLocalAddress.TabIndex = 1;
            txtLocalAddress.TabStop = false;
            txtLocalAddress.Leave += txtLocalAddress_Leave;
            //
            // label7
            //
            label7.AutoSize = true;
            label7.ForeColor = Color.FromArgb(13, 71, 161);
            label7.Location = new Point(9, 45);
            label7.Margin = new Padding(5, 0, 5, 0);
            label7.Name = "label7";
            label7.Size = new Size(149, 32);
            label7.TabIndex = 0;
            label7.Text = "Servis Adresi";
            //
            // groupBox1
            //
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(btnSysDbConfig);
            groupBox1.Controls.Add(txtSysConnectionString);
            groupBox1.Controls.Add(label5);
            groupBox1.Location = new Point(12, 10);
            groupBox1.Margin = new Padding(5, 4, 5, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(5, 4, 5, 4);
            groupBox1.Size = new Size(1040, 113);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.ForeColor = Color.FromArgb(13, 71, 161);
            groupBox1.Text = "Veritabanı";
            //
            // btnSysDbConfig
            //
            btnSysDbConfig.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSysDbConfig.Location = new Point(831, 46);
            btnSysDbConfig.Margin = new Padding(5, 4, 5, 4);
            btnSysDbConfig.Name = "btnSysDbConfig";
            btnSysDbConfig.Size = new Size(195, 49);
            btnSysDbConfig.TabIndex = 4;
            btnSysDbConfig.TabStop = false;
            btnSysDbConfig.Text = "Ayarla...";
            btnSysDbConfig.UseVisualStyleBackColor = true;
            btnSysDbConfig.Click += btnSysDbConfig_Click;
            //
            // txtSysConnectionString
            //
            txtSysConnectionString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSysConnectionString.Location = new Point(240, 46);
            txtSysConnectionString.Margin = new Padding(5, 4, 5, 4);
            txtSysConnectionString.Name = "txtSysConnectionString";
            txtSysConnectionString.ReadOnly = true;
            txtSysConnectionString.Size = new Size(576, 39);
            txtSysConnectionString.TabIndex = 3;
            txtSysConnectionString.TabStop = false;
            //
            // label5
            //
            label5.AutoSize = true;
            label5.ForeColor = Color.FromArgb(13, 71, 161);
            label5.Location = new Point(9, 52);
            label5.Margin = new Padding(5, 0, 5, 0);
            label5.Name = "label5";
            label5.Size = new Size(171, 32);
            label5.TabIndex = 3;
            label5.Text = "Flap Veritabanı";
            //
            // pageLog
            //
            pageLog.Controls.Add(loginGroup);
            pageLog.Controls.Add(permissionsGroup);
            pageLog.Controls.Add(userListGroup);
            pageLog.Controls.Add(txtLog);
            pageLog.Location = new Point(8, 46);
            pageLog.Margin = new Padding(5, 6, 5, 6);
            pageLog.Name = "pageLog";
            pageLog.Size = new Size(1062, 883);
            pageLog.TabIndex = 2;
            pageLog.Text = "Log";
            pageLog.UseVisualStyleBackColor = true;
            //
            // loginGroup
            //
            loginGroup.Controls.Add(btnLogin);
            loginGroup.Controls.Add(txtPassword);
            loginGroup.Controls.Add(label8);
            loginGroup.Controls.Add(txtUserName);
            loginGroup.Controls.Add(label10);
            loginGroup.Location = new Point(0, 300);
            loginGroup.Margin = new Padding(5, 4, 5, 4);
            loginGroup.Name = "loginGroup";
            loginGroup.Padding = new Padding(5, 4, 5, 4);
            loginGroup.Size = new Size(1040, 169);
            loginGroup.TabIndex = 3;
            loginGroup.TabStop = false;
            loginGroup.ForeColor = Color.FromArgb(13, 71, 161);
            loginGroup.Text = "Yönetici Giri?i";
            loginGroup.Visible = false;
            //
            // btnLogin
            //
            btnLogin.Location = new Point(833, 99);
            btnLogin.Margin = new Padding(5, 4, 5, 4);
            btnLogin.Name = "btnLogin";
            btnLogin.Size = new Size(195, 49);
            btnLogin.TabIndex = 3;
            btnLogin.Text = "Giriş";
            btnLogin.UseVisualStyleBackColor = true;
            btnLogin.Click += btnLogin_Click;
            //
            // txtPassword
            //
            txtPassword.BackColor = SystemColors.Window;
            txtPassword.Location = new Point(243, 99);
            txtPassword.Margin = new Padding(5, 4, 5, 4);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(576, 39);
            txtPassword.TabIndex = 2;
            //
            // label8
            //
            label8.AutoSize = true;
            label8.ForeColor = Color.FromArgb(13, 71, 161);
            label8.Location = new Point(13, 105);
            label8.Margin = new Padding(5, 0, 5, 0);
            label8.Name = "label8";
            label8.Size = new Size(78, 32);
            label8.TabIndex = 3;
            label8.Text = "Parola";
            //
            // txtUserName
            //
            txtUserName.BackColor = SystemColors.Window;
            txtUserName.Location = new Point(243, 41);
            txtUserName.Margin = new Padding(5, 4, 5, 4);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(576, 39);
            txtUserName.TabIndex = 1;
            //
            // label10
            //
            label10.AutoSize = true;
            label10.ForeColor = Color.FromArgb(13, 71, 161);
            label10.Location = new Point(10, 45);
            label10.Margin = new Padding(5, 0, 5, 0);
            label10.Name = "label10";
            label10.Size = new Size(150, 32);
            label10.TabIndex = 0;
            label10.Text = "Kullanıcı Ad?";
            //
            // permissionsGroup
            //
            permissionsGroup.Controls.Add(btnCopyPermissions);
            permissionsGroup.Controls.Add(chkIsMobileUser);
            permissionsGroup.Controls.Add(permissionsList);
            permissionsGroup.Location = new Point(369, 479);
            permissionsGroup.Margin = new Padding(5, 6, 5, 6);
            permissionsGroup.Name = "permissionsGroup";
            permissionsGroup.Padding = new Padding(5, 6, 5, 6);
            permissionsGroup.Size = new Size(671, 681);
            permissionsGroup.TabIndex = 5;
            permissionsGroup.TabStop = false;
            permissionsGroup.ForeColor = Color.FromArgb(13, 71, 161);
            permissionsGroup.Text = "Yetkiler";
            permissionsGroup.Visible = false;
            //
            // btnCopyPermissions
            //
            btnCopyPermissions.Location = new Point(12, 618);
            btnCopyPermissions.Margin = new Padding(5, 6, 5, 6);
            btnCopyPermissions.Name = "btnCopyPermissions";
            btnCopyPermissions.Size = new Size(442, 49);
            btnCopyPermissions.TabIndex = 2;
            btnCopyPermissions.Text = "Tüm Kullan?c?lara Kopyala";
            btnCopyPermissions.UseVisualStyleBackColor = true;
            btnCopyPermissions.Visible = false;
            btnCopyPermissions.Click += btnCopyPermissions_Click;
            //
            // chkIsMobileUser
            //
            chkIsMobileUser.AutoSize = true;
            chkIsMobileUser.Location = new Point(13, 45);
            chkIsMobileUser.Margin = new Padding(5, 4, 5, 4);
            chkIsMobileUser.Name = "chkIsMobileUser";
            chkIsMobileUser.Size = new Size(204, 36);
            chkIsMobileUser.TabIndex = 0;
            chkIsMobileUser.Text = "Mobil Kullanıcı";
            chkIsMobileUser.UseVisualStyleBackColor = true;
            chkIsMobileUser.CheckedChanged += chkIsMobileUser_CheckedChanged;
            //
            // permissionsList
            //
            permissionsList.BorderStyle = BorderStyle.None;
            permissionsList.ColumnWidth = 330;
            permissionsList.FormattingEnabled = true;
            permissionsList.Items.AddRange(new object[] { "Masa İptal Edebilsin", "Masa Aktarabilsin", "Hesap Alabilsin", "Hesap Yazdırabilsin", "Fiyat Değiştirebilsin", "İndirim Yapabilsin", "İkram Yapabilsin", "İptal Edebilsin", "Yazdırılanı İptal Edebilsin", "Kalan Ürün Miktarını Görebilsin", "Tüm Masalara Müdehale Edebilsin", "Tekrar Yazdırabilsin" });
            permissionsList.Location = new Point(48, 99);
            permissionsList.Margin = new Padding(5, 6, 5, 6);
            permissionsList.MultiColumn = true;
            permissionsList.Name = "permissionsList";
            permissionsList.Size = new Size(611, 396);
            permissionsList.TabIndex = 1;
            permissionsList.Visible = false;
            permissionsList.ItemCheck += permissionsList_ItemCheck;
            //
            // userListGroup
            //
            userListGroup.Controls.Add(userList);
            userListGroup.Location = new Point(0, 479);
            userListGroup.Margin = new Padding(5, 6, 5, 6);
            userListGroup.Name = "userListGroup";
            userListGroup.Padding = new Padding(5, 6, 5, 6);
            userListGroup.Size = new Size(359, 681);
            userListGroup.TabIndex = 4;
            userListGroup.TabStop = false;
            userListGroup.ForeColor = Color.FromArgb(13, 71, 161);
            userListGroup.Text = "Kullanıcılar";
            userListGroup.Visible = false;
            //
            // userList
            //
            userList.BorderStyle = BorderStyle.None;
            userList.FormattingEnabled = true;
            userList.Items.AddRange(new object[] { "<Varsay?lan>" });
            userList.Location = new Point(12, 45);
            userList.Margin = new Padding(5, 6, 5, 6);
            userList.Name = "userList";
            userList.Size = new Size(337, 608);
            userList.TabIndex = 0;
            userList.SelectedIndexChanged += userList_SelectedIndexChanged;
            //
            // txtLog
            //
            txtLog.BackColor = SystemColors.Window;
            txtLog.BorderStyle = BorderStyle.None;
            txtLog.Dock = DockStyle.Fill;
            txtLog.Font = new Font("Consolas", 9F);
            txtLog.Location = new Point(0, 0);
            txtLog.Margin = new Padding(5, 4, 5, 4);
            txtLog.Name = "txtLog";
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            txtLog.Size = new Size(1062, 883);
            txtLog.TabIndex = 1;
            txtLog.TabStop = false;
            txtLog.Text = ">";
            //
            // ServerConfig
            //
            AutoScaleDimensions = new SizeF(13F, 32F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1122, 1101);
            Controls.Add(tab);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.Sizable;
            Margin = new Padding(5, 4, 5, 4);
            MaximizeBox = true;
            MinimumSize = new Size(900, 700);
            Name = "ServerConfig";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Flap Servis";
            FormClosing += ServerConfig_FormClosing;
            Load += ServerConfig_Load;
            Resize += ServerConfig_Resize;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            contextMenuStrip1.ResumeLayout(false);
            tab.ResumeLayout(false);
            pageSettings.ResumeLayout(false);
            groupBoxReport.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            pageLog.ResumeLayout(false);
            loginGroup.ResumeLayout(false);
            loginGroup.PerformLayout();
            permissionsGroup.ResumeLayout(false);
            permissionsGroup.PerformLayout();
            userListGroup.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
