using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// A password typed twice. ValidatePasswords checks that both entries match; GetPasswordHash gives
/// the SHA-1 of the password's UTF-16 bytes, the hash the login dialog sends.
/// </summary>
internal sealed class PasswordConfirmBox : UserControl
{
    private readonly Label passwordLabel;
    private readonly TextBox passwordTextBox;
    private readonly Label confirmLabel;
    private readonly TextBox confirmTextBox;
    private readonly ErrorProvider errorProvider;

    public PasswordConfirmBox()
    {
        passwordLabel = new Label();
        passwordLabel.AutoSize = true;
        passwordLabel.Location = new Point(3, 12);
        passwordLabel.Text = UiText.PasswordLabel();
        passwordTextBox = new TextBox();
        passwordTextBox.UseSystemPasswordChar = true;
        passwordTextBox.Location = new Point(150, 9);
        passwordTextBox.Width = 230;
        passwordTextBox.TabIndex = 0;
        confirmLabel = new Label();
        confirmLabel.AutoSize = true;
        confirmLabel.Location = new Point(3, 48);
        confirmLabel.Text = UiText.PasswordConfirmLabel();
        confirmTextBox = new TextBox();
        confirmTextBox.UseSystemPasswordChar = true;
        confirmTextBox.Location = new Point(150, 45);
        confirmTextBox.Width = 230;
        confirmTextBox.TabIndex = 1;
        errorProvider = new ErrorProvider();
        errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        this.Controls.Add(passwordLabel);
        this.Controls.Add(passwordTextBox);
        this.Controls.Add(confirmLabel);
        this.Controls.Add(confirmTextBox);
    }

    /// <summary>
    /// True when both entries are the same; otherwise marks the confirmation with an error and,
    /// if asked, moves the focus there.
    /// </summary>
    public bool ValidatePasswords(bool focusOnError)
    {
        if (passwordTextBox.Text == confirmTextBox.Text)
        {
            errorProvider.SetError(confirmTextBox, string.Empty);
            return true;
        }
        errorProvider.SetError(confirmTextBox, UiText.PasswordMismatch());
        if (focusOnError)
        {
            confirmTextBox.Focus();
        }
        return false;
    }

    public byte[] GetPasswordHash()
    {
        using (SHA1Managed sha = new SHA1Managed())
        {
            return sha.ComputeHash(Encoding.Unicode.GetBytes(passwordTextBox.Text));
        }
    }
}
