/*
 * Decides which typed characters a numeric field accepts and parses its text into a decimal. Each
 * check widens the one before it: digits, codes 8 and 7 and space, then '.', then '-'. All methods
 * are virtual, so a subclass can change any one check.
 */
using System;

internal abstract class CharacterClassifier
{
    protected CharacterClassifier() { }

    public virtual bool IsNumericChar(char c)
    {
        if (char.IsDigit(c)) return true;
        if (c == 8)          return true;
        if (c == 7)              return true;
        if (c == ' ')       return true;
        return false;
    }

    public virtual bool IsDecimalChar(char c)
    {
        if (IsNumericChar(c))     return true;
        if (c == '.')     return true;
        return false;
    }

    public virtual bool IsSignedChar(char c)
    {
        if (IsDecimalChar(c))     return true;
        if (c == '-') return true;
        return false;
    }

    public virtual bool IsAllowedChar(char c, bool sign)
    {
        if (sign) return IsSignedChar(c);
        return IsDecimalChar(c);
    }

    public virtual bool TryParseDecimal(string s, out decimal value)
    {
        value = 0.0M;
        // Surrounding whitespace is removed before parsing, since IsNumericChar lets spaces
        // through.
        s     = s.Trim();
        return decimal.TryParse(s, out value);
    }

    public virtual bool TryParseNonNegative(string s, out decimal value)
    {
        value = 0.0M;
        if (!TryParseDecimal(s, out value)) return false;
        // Zero passes. A negative result returns false but leaves value holding that parsed
        // number.
        if (value < decimal.Zero) return false;
        return true;
    }
}
