/*
 * A small modal dialog for one database connection: server, database, Windows or SQL login.
 * UpdateSettings shows it over a copy and returns the edited copy on Kaydet, or null on cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using ZensaRo.Option.Classes;

namespace ZensaRo.Option.Forms;

public class DbConfig : Form
{
    private readonly TextBox txtServer = new() { Width = 280 };
    private readonly TextBox txtDatabase = new() { Width = 280 };
    private readonly CheckBox chkIntegratedSecurity = new() { Text = "Windows kimlik doğrulaması", AutoSize = true };
    private readonly TextBox txtUserName = new() { Width = 280 };
    /// <summary>
    /// UseSystemPasswordChar masks what is typed. The real text is still read back in
    /// UpdateSettings.
    /// </summary>
    private readonly TextBox txtPassword = new() { Width = 280, UseSystemPasswordChar = true };

    /// <summary>
    /// The constructor is private, so the only way in is UpdateSettings, which also reads the
    /// fields back.
    /// </summary>
    private DbConfig(string title, DbSettings settings)
    {
        Text = title;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Padding = new Padding(10);

        var grid = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
        // The grid has two columns and fills row by row, so each call places the label on the left
        // and the control on the right. The empty label for the checkbox keeps the checkbox in the
        // right column.
        void Row(string label, Control control)
        {
            grid.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            grid.Controls.Add(control);
        }
        Row("Sunucu", txtServer);
        Row("Veritabanı", txtDatabase);
        Row("", chkIntegratedSecurity);
        Row("Kullanıcı", txtUserName);
        Row("Parola", txtPassword);

        // Because each button has a DialogResult, a click closes the modal dialog with that
        // result, and no click handler is needed.
        var btnOk = new Button { Text = "Kaydet", DialogResult = DialogResult.OK };
        var btnCancel = new Button { Text = "İptal", DialogResult = DialogResult.Cancel };
        var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
        // With RightToLeft flow the first control added goes rightmost, so İptal sits at the right
        // edge and Kaydet sits to its left.
        buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
        grid.Controls.Add(buttons);
        grid.SetColumnSpan(buttons, 2);
        Controls.Add(grid);
        AcceptButton = btnOk;
        CancelButton = btnCancel;

        // The handler is hooked up before Checked is set below. When the settings use Windows
        // login, setting Checked to true fires it and disables both login boxes. When Checked
        // stays false, no event fires and the boxes keep their default enabled state.
        chkIntegratedSecurity.CheckedChanged += (_, _) => txtUserName.Enabled = txtPassword.Enabled = !chkIntegratedSecurity.Checked;
        txtServer.Text = settings.Server;
        txtDatabase.Text = settings.Database;
        txtUserName.Text = settings.UserName;
        txtPassword.Text = settings.Password;
        chkIntegratedSecurity.Checked = settings.IntegratedSecurity;
    }

    /// <summary>
    /// The edits are written into the settings object that was passed in, and that same object is
    /// returned. On cancel, null is returned and the object is left untouched.
    /// </summary>
    public static DbSettings? UpdateSettings(string title, DbSettings settings)
    {
        // The using disposes the form, because a form shown with ShowDialog is not disposed when
        // it closes. Its controls are still readable until the method ends.
        using var dialog = new DbConfig(title, settings);
        if (dialog.ShowDialog() != DialogResult.OK)
            return null;

        settings.Server = dialog.txtServer.Text.Trim();
        settings.Database = dialog.txtDatabase.Text.Trim();
        settings.IntegratedSecurity = dialog.chkIntegratedSecurity.Checked;
        settings.UserName = dialog.txtUserName.Text.Trim();
        // The password is not trimmed, so leading or trailing spaces stay part of it.
        settings.Password = dialog.txtPassword.Text;
        // Both strings are rebuilt from the new fields. With IntegratedSecurity on, the user name
        // is still stored but Build leaves it and the password out of both strings.
        settings.UpdateConnectionString();
        settings.UpdateDisplayedConnectionString();
        return settings;
    }
}
