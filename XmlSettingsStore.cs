using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

//---------------------------------------------------------------------------
/// <summary>
/// Settings stored as an XML document
/// </summary>
internal sealed class XmlSettingsStore
{
  //=========================================================================
  // Member Variables
  //=========================================================================
  // XML document
  private XmlDocument mDocument;

  // Current element
  private XmlElement mCurrent;

  // Creating a new document (write mode)
  private bool mCreating;

  // Name of the root element
  private string mRootName;

  // Parent elements
  private Stack<XmlElement> mElementStack = new Stack<XmlElement>();

  //=========================================================================
  // Member functions
  //=========================================================================
  public XmlSettingsStore(string rootName)
  {
    // Only the root name is stored here; no document exists until CreateNew or TryLoadXml runs, so
    // every other member needs one of them called first.
    mRootName = rootName;
  }

  // File encoding
  private static readonly Encoding mEncoding = Encoding.UTF8;

  //--------------------------------------------------------------
  // EnterElement
  //--------------------------------------------------------------
  public bool EnterElement(string name)
  {
    XmlElement element;
    // In write mode a new child is always appended, so entering the same name twice gives two
    // sibling elements rather than reusing the first.
    if (mCreating)
    {
      mElementStack.Push(mCurrent);
      element = mDocument.CreateElement(name);
      mCurrent.AppendChild(element);
      mCurrent = element;
      return true;
    }

    // In read mode only the first direct child with this name is found; on a miss nothing is
    // pushed, so LeaveElement must only follow a true result.
    XmlElement child = mCurrent[name];
    if (child != null)
    {
      mElementStack.Push(mCurrent);
      mCurrent = child;
      return true;
    }
    return false;
  }

  //--------------------------------------------------------------
  // SetCurrentElement
  //--------------------------------------------------------------
  public void SetCurrentElement(XmlElement element)
  {
    // The previous element is pushed so LeaveElement can return to it; the element passed in is
    // not checked to belong to this document.
    mElementStack.Push(mCurrent);
    mCurrent = element;
  }

  //--------------------------------------------------------------
  // LeaveElement
  //--------------------------------------------------------------
  public void LeaveElement()
  {
    // Pops the element saved by EnterElement or SetCurrentElement; calling it more often than
    // those throws because the stack is empty.
    mCurrent = mElementStack.Pop();
  }

  //--------------------------------------------------------------
  // SaveToFile
  //--------------------------------------------------------------
  public void SaveToFile(string defaultExt, string filter)
  {
    string path = null;
    using (SaveFileDialog dialog = new SaveFileDialog())
    {
      dialog.CreatePrompt = false;
      dialog.OverwritePrompt = true;
      dialog.DefaultExt = defaultExt;
      dialog.Filter = filter;
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        path = dialog.FileName;
      }
    }

    // A cancelled dialog leaves path null, and nothing is written or reported.
    if (path == null)
    {
      return;
    }

    // WriteFile reports failure as a message rather than throwing, so the path is shown only after
    // a successful write.
    string error = WriteFile(path);
    if (error != null)
    {
      AppContext.ShowError(error);
      return;
    }
    FilePathDialog.ShowPath(path);
  }

  //--------------------------------------------------------------
  // BrowseOpenFile
  //--------------------------------------------------------------
  public bool BrowseOpenFile(string defaultExt, string filter)
  {
    string path = null;
    using (OpenFileDialog dialog = new OpenFileDialog())
    {
      dialog.DefaultExt = defaultExt;
      dialog.Filter = filter;
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        path = dialog.FileName;
      }
    }

    if (path == null)
    {
      return false;
    }

    // On a read or parse error the document state set by TryLoadXml may already be replaced, while
    // the caller is told false.
    string error = ReadFile(path);
    if (error != null)
    {
      AppContext.ShowError(error);
      return false;
    }
    return true;
  }

  //--------------------------------------------------------------
  // WriteFile
  //--------------------------------------------------------------
  public string WriteFile(string path)
  {
    string error = null;
    try
    {
      // The second argument false truncates any existing file instead of appending to it.
      using (StreamWriter writer = new StreamWriter(path, false, mEncoding))
      {
        writer.Write(GetXmlText());
        writer.Flush();
        writer.Close();
      }
    }
    catch (Exception ex)
    {
      error = FileHelpers.ToErrorMessage(ex);
    }
    return error;
  }

  //--------------------------------------------------------------
  // ReadFile
  //--------------------------------------------------------------
  public string ReadFile(string path)
  {
    string text = null;
    try
    {
      using (StreamReader reader = new StreamReader(path, mEncoding))
      {
        text = reader.ReadToEnd();
      }
    }
    catch (Exception ex)
    {
      // Read errors come back as a message string; null from this method means success.
      return FileHelpers.ToErrorMessage(ex);
    }

    // A file that reads but is not XML, or lacks the expected root, gives the generic invalid file
    // message.
    if (!TryLoadXml(text))
    {
      return UiText.InvalidFile();
    }
    return null;
  }

  //--------------------------------------------------------------
  // TryLoadXml
  //--------------------------------------------------------------
  public bool TryLoadXml(string text)
  {
    // Loading always switches to read mode, even when the parse fails below.
    mCreating = false;
    XmlDocument document = new XmlDocument();
    // With no resolver, external entities and DTDs named in the text are not fetched while
    // parsing.
    document.XmlResolver = null;
    try
    {
      document.LoadXml(text);
    }
    catch (XmlException)
    {
      return false;
    }
    catch (ArgumentException)
    {
      return false;
    }
    catch (PathTooLongException)
    {
      return false;
    }
    catch (DirectoryNotFoundException)
    {
      return false;
    }
    catch (IOException)
    {
      return false;
    }
    catch (UnauthorizedAccessException)
    {
      return false;
    }
    catch (NotSupportedException)
    {
      return false;
    }
    catch (SecurityException)
    {
      return false;
    }

    // The document is kept even when the root check below fails, so a false result can still leave
    // mDocument replaced.
    mDocument = document;
    // The root must carry exactly the name given to the constructor; any other root makes the load
    // fail.
    mCurrent = document[mRootName];
    if (mCurrent == null)
    {
      return false;
    }
    return true;
  }

  //--------------------------------------------------------------
  // CreateNew
  //--------------------------------------------------------------
  public void CreateNew()
  {
    mCreating = true;
    mDocument = new XmlDocument();
    mCurrent = mDocument.CreateElement(mRootName);
    mDocument.AppendChild(mCurrent);
  }

  //--------------------------------------------------------------
  // GetXmlText
  //--------------------------------------------------------------
  public string GetXmlText()
  {
    // A plain StringWriter would declare UTF-16 in the XML header; this writer reports the file
    // encoding so the header matches the bytes written.
    using (EncodingStringWriter writer = new EncodingStringWriter(mEncoding))
    {
      mDocument.Save(writer);
      return writer.ToString();
    }
  }

  //--------------------------------------------------------------
  // GetText
  //--------------------------------------------------------------
  public string GetText(string name)
  {
    // A missing element reads as an empty string, which the typed readers treat as absent and
    // replace with their default.
    XmlElement element = mCurrent[name];
    if (element == null)
    {
      return string.Empty;
    }
    return element.InnerText;
  }

  //--------------------------------------------------------------
  // AddTextElement
  //--------------------------------------------------------------
  public void AddTextElement(string name, string text)
  {
    XmlElement element = mDocument.CreateElement(name);
    element.AppendChild(mDocument.CreateTextNode(text));
    mCurrent.AppendChild(element);
  }

  //--------------------------------------------------------------
  // BindTextBox
  //--------------------------------------------------------------
  public void BindTextBox(string name, TextBox textBox)
  {
    // The same call writes the control's value when creating and fills the control when reading,
    // so one routine serves save and load.
    if (mCreating)
    {
      AddTextElement(name, textBox.Text);
      return;
    }
    textBox.Text = GetText(name);
  }

  //--------------------------------------------------------------
  // SaveClampedInt
  //--------------------------------------------------------------
  public void SaveClampedInt(string name, int value, int defaultValue, int min, int max)
  {
    // Out-of-range values are replaced, not clamped to the nearest bound: with min 1, max 10,
    // default 5, a value of 12 is saved as 5.
    int result = defaultValue;
    if (value >= min && value <= max)
    {
      result = value;
    }
    WriteInt(name, result);
  }

  //--------------------------------------------------------------
  // LoadClampedInt
  //--------------------------------------------------------------
  public int LoadClampedInt(string name, int defaultValue, int min, int max)
  {
    int result = defaultValue;
    // Missing, non-numeric or out-of-range text all give the default; with min 0, max 100, default
    // 20, a stored 150 loads as 20.
    int value = ReadInt(name, result);
    if (value >= min && value <= max)
    {
      result = value;
    }
    return result;
  }

  //--------------------------------------------------------------
  // BindCheckBox
  //--------------------------------------------------------------
  public void BindCheckBox(string name, CheckBox checkBox)
  {
    BindCheckBoxValue(name, checkBox, false);
  }

  //--------------------------------------------------------------
  // BindCheckBoxValue
  //--------------------------------------------------------------
  public void BindCheckBoxValue(string name, CheckBox checkBox, bool defaultValue)
  {
    if (mCreating)
    {
      WriteBool(name, checkBox.Checked);
      return;
    }
    checkBox.Checked = ReadBool(name, defaultValue);
  }

  //--------------------------------------------------------------
  // ReadInt
  //--------------------------------------------------------------
  public int ReadInt(string name, int defaultValue)
  {
    string text = GetText(name);
    // An empty or missing element takes the default without trying to parse.
    if (string.IsNullOrEmpty(text))
    {
      return defaultValue;
    }
    int value = 0;
    if (int.TryParse(text, out value))
    {
      return value;
    }
    return defaultValue;
  }

  //--------------------------------------------------------------
  // WriteInt
  //--------------------------------------------------------------
  public void WriteInt(string name, int value)
  {
    AddTextElement(name, value.ToString());
  }

  //--------------------------------------------------------------
  // IsCreatingNew
  //--------------------------------------------------------------
  public bool IsCreatingNew()
  {
    return mCreating;
  }

  //--------------------------------------------------------------
  // WriteBool
  //--------------------------------------------------------------
  public void WriteBool(string name, bool value)
  {
    if (value)
    {
      // The stored true and false texts come from the resource store and must match the ones
      // ReadBool compares against.
      AddTextElement(name, ResourceStore.ResolveString(-415522716));
      return;
    }
    AddTextElement(name, ResourceStore.ResolveString(-415522689));
  }

  //--------------------------------------------------------------
  // ReadBool
  //--------------------------------------------------------------
  public bool ReadBool(string name, bool defaultValue)
  {
    bool result;
    string text = GetText(name);
    // Any text other than the two stored markers, including an empty one, gives the default.
    if (text == ResourceStore.ResolveString(-415522716))
    {
      result = true;
    }
    else if (text == ResourceStore.ResolveString(-415522689))
    {
      result = false;
    }
    else
    {
      result = defaultValue;
    }
    return result;
  }

  //--------------------------------------------------------------
  // ReadBoolOrFalse
  //--------------------------------------------------------------
  public bool ReadBoolOrFalse(string name)
  {
    return ReadBool(name, false);
  }

  //--------------------------------------------------------------
  // FindElements
  //--------------------------------------------------------------
  public XmlNodeList FindElements(string name)
  {
    // Matches descendants at any depth below the current element, not just its direct children.
    return mCurrent.GetElementsByTagName(name);
  }
}
