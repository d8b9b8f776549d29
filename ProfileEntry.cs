//---------------------------------------------------------------------------
/// <summary>
/// Profile entry
/// </summary>
public sealed class ProfileEntry : StatefulRecordBase, IValidatable
{
  /// <summary>
  /// Profile is not passed to the constructor and stays null until SetProfile or SetSource is
  /// called.
  /// </summary>
  internal FolderNode Profile;
  internal int Identifier;
  internal string Name;
  internal int? Level;
  internal string Email;
  internal string Phone;
  internal bool IsActive;

  public ProfileEntry()
  {
  }

  public ProfileEntry(int identifier, string name, int? level, string email, string phone, bool isActive)
  {
    Identifier = identifier;
    Name = name;
    Level = level;
    Email = email;
    Phone = phone;
    IsActive = isActive;
  }

  /// <summary>
  /// Returns IsActive unchanged.
  /// </summary>
  public bool GetIsHidden()
  {
    return IsActive;
  }

  public int GetIdentifier2()
  {
    return Identifier;
  }

  public string GetName()
  {
    return Name;
  }

  public int? GetLevel()
  {
    return Level;
  }

  public string GetEmail()
  {
    return Email;
  }

  public string GetPhone()
  {
    return Phone;
  }

  public override int GetIdentifier()
  {
    return Identifier;
  }

  /// <summary>
  /// The base row limit is kept in Level, so setting one changes the other.
  /// </summary>
  public override int? GetMaxRows()
  {
    return GetLevel();
  }

  public override void SetMaxRows(int? value)
  {
    Level = value;
  }

  public FolderNode GetProfile()
  {
    return Profile;
  }

  public void SetProfile(FolderNode profile)
  {
    Profile = profile;
  }

  public override TreeItem GetSource()
  {
    return Profile;
  }

  /// <summary>
  /// The item is cast, so anything not a FolderNode throws InvalidCastException.
  /// </summary>
  public override void SetSource(TreeItem item)
  {
    Profile = (FolderNode)item;
  }
}
