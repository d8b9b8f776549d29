/*
 * Shows a modal dialog where the user can open a purchase or activation web page, or load a
 * licence file that is then checked and stored. PromptActivation creates the form and returns true
 * only when the dialog ends with OK. LoadButton_Click sets OK only after TryLoadLicense succeeds,
 * and the cancel button closes the dialog with Cancel. TryLoadLicense reads the chosen file as
 * Base64 text and passes the decoded bytes to VerifyLicense. If they verify, it writes those same
 * bytes to the path from AppContext.GetLicenseFilePath. VerifyLicense decrypts the bytes with
 * Rijndael, parses a ConfigDocument and checks an RSA signature over its fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

public sealed class ActivationForm : Form
{
    private IContainer components;
    private Button cancelButton;
    private Label buyLabel;
    private Label loadLabel;
    private Button loadButton;
    private TextBox buyUrlTextBox;
    private Label buyLinkLabel;
    private Label activationLinkLabel;
    private Label activationLabel;
    private TextBox activationUrlTextBox;

    public ActivationForm()
    {
        this.InitializeComponent();
        // The handler is attached after InitializeComponent, so AlignControls runs when the form
        // loads, by which time every control it moves already exists.
        this.Load += new EventHandler(this.ActivationForm_Load);
    }

    private void ActivationForm_Load(object sender, EventArgs e)
    {
        this.AlignControls();
    }

    private void AlignControls()
    {
        // Layout is suspended so the three moves settle together in the single forced pass that
        // ResumeLayout(true) performs.
        base.SuspendLayout();
        // Each instruction label is paired with the control shown beside it.
        ControlLayout.AlignRightOf(this.buyLabel, this.buyUrlTextBox);
        ControlLayout.AlignRightOf(this.loadLabel, this.loadButton);
        ControlLayout.AlignRightOf(this.activationLabel, this.activationUrlTextBox);
        base.ResumeLayout(true);
    }

    /// <summary>
    /// This method is static so it needs no form instance. It returns true only when a file is
    /// chosen, Base64-decoded, verified and saved, and each failure shows a message through
    /// AppContext.ShowError.
    /// </summary>
    public static bool TryLoadLicense()
    {
        string fileName;
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Filter = ResourceStore.ResolveFilter(-415531535);
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                // If the user cancels the file dialog, the method returns false without showing
                // any message.
                return false;
            }
            fileName = dialog.FileName;
        }
        // The buffer stays null when any read error other than FormatException is caught, and the
        // null check below then returns false.
        byte[] buffer = null;
        try
        {
            string s = File.ReadAllText(fileName, Encoding.ASCII);
            buffer = Convert.FromBase64String(s);
        }
        catch (ArgumentException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (PathTooLongException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (DirectoryNotFoundException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (IOException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (UnauthorizedAccessException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (NotSupportedException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (System.Security.SecurityException)
        {
            AppContext.ShowError(UiText.LicenseReadError());
        }
        catch (FormatException)
        {
            // A FormatException means the text is not valid Base64. It is reported as an invalid
            // licence rather than a read error, and the method returns at once.
            AppContext.ShowError(UiText.InvalidLicenseFile());
            return false;
        }
        if (buffer == null)
        {
            AppContext.ShowError(UiText.LicenseReadError());
            return false;
        }
        // VerifyLicense only reads the buffer through a MemoryStream, so the bytes saved below are
        // still the encrypted bytes decoded from the file.
        if (VerifyLicense(buffer) == null)
        {
            AppContext.ShowError(UiText.InvalidLicenseFile());
        }
        else
        {
            string path = AppContext.GetLicenseFilePath();
            try
            {
                // WriteAllBytes replaces any existing file at that path, and it stores the decoded
                // bytes, not the Base64 text the user picked.
                File.WriteAllBytes(path, buffer);
            }
            catch (ArgumentException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            catch (PathTooLongException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            catch (IOException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            catch (NotSupportedException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            catch (System.Security.SecurityException)
            {
                AppContext.ShowError(UiText.LicenseSaveError());
                return false;
            }
            AppContext.ShowInfo(UiText.LicenseActivated());
            return true;
        }
        // This line is reached only when VerifyLicense returned null.
        return false;
    }

    /// <summary>
    /// Decrypts the bytes of a licence file, reads the document and checks its RSA signature and a
    /// zero count. Returns the document, marked valid, or null when any of these steps fails.
    /// </summary>
    internal static ConfigDocument VerifyLicense(byte[] buffer)
    {
        // The IV is 16 ASCII bytes and the key is 32. These fit RijndaelManaged's default 128-bit
        // block and a 256-bit key, and decryption uses the defaults of CBC mode and PKCS7 padding.
        byte[] rgbIV = Encoding.ASCII.GetBytes("LICENSE_IV_PLACE");
        byte[] rgbKey = Encoding.ASCII.GetBytes("LICENSE_KEY_PLACEHOLDER_32_BYTES");
        RijndaelManaged managed = new RijndaelManaged();
        string text = null;
        try
        {
            using (MemoryStream stream = new MemoryStream(buffer))
            using (CryptoStream inputStream = new CryptoStream(stream, managed.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(inputStream))
            {
                // StreamReader picks the text encoding from a byte-order mark if there is one, and
                // otherwise decodes the text as UTF-8.
                text = reader.ReadToEnd();
            }
        }
        catch (CryptographicException)
        {
            // Decryption fails here when the input length is not a whole number of 16-byte blocks
            // or when the padding is invalid after decryption.
            return null;
        }
        ConfigDocument document = ConfigDocument.Parse(text);
        // GetDataBytes supplies the signature bytes checked below, so a document without them
        // cannot be verified.
        if (document == null || document.GetDataBytes() == null)
        {
            return null;
        }
        string str2;
        // The flag adds "true" only when it is set; otherwise nothing is added. For example, title
        // A, subject B, owner C and count 0 hash as "ABC0true" when flagged and as "ABC0" when
        // not.
        if (document.GetFlagged())
        {
            str2 = document.GetFlagged().ToString(CultureInfo.InvariantCulture).ToLower();
        }
        else
        {
            str2 = string.Empty;
        }
        // UnicodeEncoding.GetBytes produces UTF-16 little-endian bytes with no byte-order mark,
        // and the signature must cover exactly these bytes.
        UnicodeEncoding encoding = new UnicodeEncoding();
        byte[] bytes = encoding.GetBytes(document.GetTitle() + document.GetSubject() + document.GetOwner() + document.GetCount().ToString() + str2);
        SHA1Managed managed2 = new SHA1Managed();
        byte[] rgbHash = managed2.ComputeHash(bytes);
        RSACryptoServiceProvider key = new RSACryptoServiceProvider();
        try
        {
            // If the public key XML from the resource store is malformed, verification ends with
            // null instead of throwing.
            key.FromXmlString(ResourceStore.ResolveString(-415531955));
        }
        catch (CryptographicException)
        {
            return null;
        }
        catch (System.Security.XmlSyntaxException)
        {
            return null;
        }
        RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter(key);
        // The signature check succeeds only if the algorithm named here matches the SHA-1 hash
        // computed above.
        deformatter.SetHashAlgorithm(ResourceStore.ResolveString(-415531849));
        if (!deformatter.VerifySignature(rgbHash, document.GetDataBytes()))
        {
            return null;
        }
        // The count is checked after the signature, so a correctly signed document whose count is
        // not 0 is still rejected.
        if (document.GetCount() != 0)
        {
            return null;
        }
        // Only a document that passed every check is marked Verified and returned.
        document.Verified = true;
        return document;
    }

    private void BuyLink_Click(object sender, EventArgs e)
    {
        try
        {
            // Process.Start hands the address to the shell, and the returned Process is disposed
            // at once. Launch failures are swallowed, so the dialog stays open with no message.
            using (Process.Start(ResourceStore.ResolveString(-415603299) + UiText.PurchasePagePath()))
            {
            }
        }
        catch (Win32Exception)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (FileNotFoundException)
        {
        }
    }

    /// <summary>
    /// The using block disposes the form after ShowDialog returns, whatever result the dialog ended
    /// with.
    /// </summary>
    public static bool PromptActivation()
    {
        using (ActivationForm form = new ActivationForm())
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
        }
        return false;
    }

    private void ActivationLink_Click(object sender, EventArgs e)
    {
        try
        {
            // This opens the activation page in the same way BuyLink_Click opens the purchase
            // page, and it ignores the same errors.
            using (Process.Start(ResourceStore.ResolveString(-415603299) + UiText.ActivationPagePath()))
            {
            }
        }
        catch (Win32Exception)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (FileNotFoundException)
        {
        }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        base.DialogResult = DialogResult.Cancel;
        base.Close();
    }

    private void LoadButton_Click(object sender, EventArgs e)
    {
        // Only a successful load closes the dialog. After a failure the dialog stays open so the
        // user can choose another file.
        if (TryLoadLicense())
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places the controls. Each read-only text box and link label shows the same base
    /// string and page path that its click handler opens, so the address on screen matches the
    /// address launched. Enter activates the load button and Esc activates cancel, because these
    /// are set as AcceptButton and CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager manager = new ComponentResourceManager(typeof(ActivationForm));
        this.cancelButton = new Button();
        this.buyLabel = new Label();
        this.buyUrlTextBox = new TextBox();
        this.buyLinkLabel = new Label();
        this.loadLabel = new Label();
        this.loadButton = new Button();
        this.activationLinkLabel = new Label();
        this.activationUrlTextBox = new TextBox();
        this.activationLabel = new Label();
        base.SuspendLayout();
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(560, 0x95);
        this.cancelButton.Name = ResourceStore.ResolveString(-415531190);
        this.cancelButton.Size = new Size(0x4b, 0x17);
        this.cancelButton.TabIndex = 0;
        this.cancelButton.Text = UiText.CancelText();
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
        this.buyLabel.AutoSize = true;
        this.buyLabel.Location = new Point(12, 9);
        this.buyLabel.Name = ResourceStore.ResolveString(-415538653);
        this.buyLabel.Size = new Size(0x1ad, 13);
        this.buyLabel.TabIndex = 1;
        this.buyLabel.Text = UiText.PurchaseInstructions();
        this.buyUrlTextBox.Location = new Point(0x1bf, 6);
        this.buyUrlTextBox.Name = ResourceStore.ResolveString(-415534344);
        this.buyUrlTextBox.ReadOnly = true;
        this.buyUrlTextBox.Size = new Size(0xaf, 20);
        this.buyUrlTextBox.TabIndex = 2;
        this.buyUrlTextBox.Text = ResourceStore.ResolveString(-415603299) + UiText.PurchasePagePath();
        this.buyLinkLabel.AutoSize = true;
        this.buyLinkLabel.Cursor = Cursors.Hand;
        this.buyLinkLabel.Font = new Font(ResourceStore.ResolveString(-415536120), 9.75f, FontStyle.Underline, GraphicsUnit.Point, 0xcc);
        this.buyLinkLabel.ForeColor = Color.Blue;
        this.buyLinkLabel.Location = new Point(12, 0x23);
        this.buyLinkLabel.Name = ResourceStore.ResolveString(-415538640);
        this.buyLinkLabel.Size = new Size(0xad, 0x10);
        this.buyLinkLabel.TabIndex = 3;
        this.buyLinkLabel.Text = ResourceStore.ResolveString(-415603299) + UiText.PurchasePagePath();
        this.buyLinkLabel.Click += new EventHandler(this.BuyLink_Click);
        this.loadLabel.AutoSize = true;
        this.loadLabel.Location = new Point(12, 0x40);
        this.loadLabel.Name = ResourceStore.ResolveString(-415536109);
        this.loadLabel.Size = new Size(0x14e, 13);
        this.loadLabel.TabIndex = 4;
        this.loadLabel.Text = UiText.LoadLicenseInstructions();
        this.loadButton.Location = new Point(0x160, 0x3b);
        this.loadButton.Name = ResourceStore.ResolveString(-415531180);
        this.loadButton.Size = new Size(0xc2, 0x27);
        this.loadButton.TabIndex = 5;
        this.loadButton.Text = UiText.LoadLicenseText();
        this.loadButton.UseVisualStyleBackColor = true;
        this.loadButton.Click += new EventHandler(this.LoadButton_Click);
        this.activationLabel.AutoSize = true;
        this.activationLabel.Location = new Point(12, 0x6d);
        this.activationLabel.Name = ResourceStore.ResolveString(-415537119);
        this.activationLabel.Size = new Size(0xe9, 13);
        this.activationLabel.TabIndex = 6;
        this.activationLabel.Text = UiText.ActivationInstructions();
        this.activationUrlTextBox.Location = new Point(0xfb, 0x6a);
        this.activationUrlTextBox.Name = ResourceStore.ResolveString(-415531712);
        this.activationUrlTextBox.ReadOnly = true;
        this.activationUrlTextBox.Size = new Size(0xc9, 20);
        this.activationUrlTextBox.TabIndex = 7;
        this.activationUrlTextBox.Text = ResourceStore.ResolveString(-415603299) + UiText.ActivationPagePath();
        this.activationLinkLabel.AutoSize = true;
        this.activationLinkLabel.Cursor = Cursors.Hand;
        this.activationLinkLabel.Font = new Font(ResourceStore.ResolveString(-415536120), 9.75f, FontStyle.Underline, GraphicsUnit.Point, 0xcc);
        this.activationLinkLabel.ForeColor = Color.Blue;
        this.activationLinkLabel.Location = new Point(12, 0x87);
        this.activationLinkLabel.Name = ResourceStore.ResolveString(-415537029);
        this.activationLinkLabel.Size = new Size(0xd7, 0x10);
        this.activationLinkLabel.TabIndex = 8;
        this.activationLinkLabel.Text = ResourceStore.ResolveString(-415603299) + UiText.ActivationPagePath();
        this.activationLinkLabel.Click += new EventHandler(this.ActivationLink_Click);
        base.AcceptButton = this.loadButton;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = this.cancelButton;
        base.ClientSize = new Size(0x287, 0xb8);
        base.Controls.Add(this.activationLinkLabel);
        base.Controls.Add(this.activationUrlTextBox);
        base.Controls.Add(this.activationLabel);
        base.Controls.Add(this.loadButton);
        base.Controls.Add(this.loadLabel);
        base.Controls.Add(this.buyLinkLabel);
        base.Controls.Add(this.buyUrlTextBox);
        base.Controls.Add(this.buyLabel);
        base.Controls.Add(this.cancelButton);
        base.FormBorderStyle = FormBorderStyle.Fixed3D;
        base.Icon = (Icon) manager.GetObject(ResourceStore.ResolveString(-415536972));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        this.MinimumSize = new Size(0x291, 0xb6);
        base.Name = ResourceStore.ResolveString(-415531140);
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = UiText.ActivationTitle();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
