/// <summary>
/// Abstract key whose equality uses the runtime type and the salt. Its hash adds a
/// subclass-specific KeyOffset to the salt.
/// </summary>
internal abstract class SaltedKey : EmptyHolder
{
    private int salt = -1;
    public SaltedKey(int salt)
    {
        this.salt = salt;
    }

    public int GetSalt()
    {
        return this.salt;
    }

    public abstract int KeyOffset();
    public override int GetHashCode()
    {
        return (this.salt + this.KeyOffset()).GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if ((obj == null))
        {
            return false;
        }

        SaltedKey other = obj as SaltedKey;
        if ((other == null))
        {
            return false;
        }

        // Requiring identical runtime types makes a ShortSaltKey and a LongSaltKey with equal
        // salts unequal. Their hashes differ too: salt 5 gives 200000005 against 270000005.
        if ((this.GetType() != obj.GetType()))
        {
            return false;
        }

        if (((object)(this) == (object)(obj)))
        {
            return true;
        }

        return this.salt == other.salt;
    }
}
