/// <summary>
/// Validates digit numbers and length-limited strings, returning null when the value is valid or a
/// message from UiText when it is not. ValidateNumber accepts 10 or 12 characters that match a
/// pattern from the resource store, then checks weighted mod-11 check digits. The Optional variants
/// treat null or empty as valid. The named wrappers fix the length at 9 or 20 and supply the
/// caption that goes into the message.
/// </summary>
internal static class LicenseKeyValidator
{
    public static string ValidateNumber(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return UiText.NumberFormatError();
        }
        bool flag = false;
        // The length alone chooses the branch; any length other than 10 or 12 fails before any
        // pattern is tried.
        if (value.Length == 12)
        {
            flag = true;
        }
        else if (value.Length != 10)
        {
            return UiText.NumberFormatError();
        }
        int num = 0;
        if (flag)
        {
            num = 12;
            if (!System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStore.ResolveString(-415522701)))
            {
                return UiText.NumberFormatError();
            }
        }
        else
        {
            num = 10;
            if (!System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStore.ResolveString(-415522814)))
            {
                return UiText.NumberFormatError();
            }
        }
        char[] chArray = value.ToCharArray();
        int[] numArray = new int[num];
        for (int i = 0; i < num; i++)
        {
            // Each character is parsed on its own into one element of numArray.
            numArray[i] = int.Parse(chArray[i].ToString());
        }
        if (flag)
        {
            // Example: for 500123456750, the first ten digits with weights 7,2,4,10,3,5,9,4,6,8
            // sum to 214. Then 214 mod 11 = 5 and 5 mod 10 = 5, which equals the eleventh digit.
            int num3 = ((((((((((7 * numArray[0]) + (2 * numArray[1])) + (4 * numArray[2])) + (10 * numArray[3])) + (3 * numArray[4])) + (5 * numArray[5])) + (9 * numArray[6])) + (4 * numArray[7])) + (6 * numArray[8])) + (8 * numArray[9])) % 11;
            int num4 = num3 % 10;
            if (num4 != numArray[10])
            {
                return UiText.TwelveDigitChecksumError();
            }
            // The second check weights all eleven earlier digits. For the same number the sum is
            // 219, 219 mod 11 = 10, and 10 mod 10 = 0, which equals the twelfth digit.
            int num5 = (((((((((((3 * numArray[0]) + (7 * numArray[1])) + (2 * numArray[2])) + (4 * numArray[3])) + (10 * numArray[4])) + (3 * numArray[5])) + (5 * numArray[6])) + (9 * numArray[7])) + (4 * numArray[8])) + (6 * numArray[9])) + (8 * numArray[10])) % 11;
            num4 = num5 % 10;
            if (numArray[11] != num4)
            {
                return UiText.TwelveDigitChecksumError();
            }
        }
        else
        {
            // Example: for 7707083893 the weighted sum is 14+28+0+21+0+72+12+48+72=267, and 267
            // mod 11 = 3, the last digit, so this number passes.
            int num6 = ((((((((2 * numArray[0]) + (4 * numArray[1])) + (10 * numArray[2])) + (3 * numArray[3])) + (5 * numArray[4])) + (9 * numArray[5])) + (4 * numArray[6])) + (6 * numArray[7])) + (8 * numArray[8]);
            int num7 = num6 % 11;
            // This step turns a remainder of 10 into 0, so a check digit is always a single digit.
            num7 %= 10;
            if (num7 != numArray[9])
            {
                return UiText.TenDigitChecksumError();
            }
        }
        return null;
    }

    public static string ValidateOptionalNumber(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        return ValidateNumber(value);
    }

    public static string ValidateMaxLength(string value, int length, string fieldName)
    {
        if (string.IsNullOrEmpty(value))
        {
            // An empty value fails here even though the limit is only a maximum. All three
            // failures return the same message, formatted with fieldName and length as arguments 0
            // and 1.
            return string.Format(UiText.MaxLengthError(), fieldName, length);
        }
        if (value.Length > length)
        {
            return string.Format(UiText.MaxLengthError(), fieldName, length);
        }
        // The pattern here is the same resource string that ValidateExactLength uses.
        if (!System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStore.ResolveString(-415522799)))
        {
            return string.Format(UiText.MaxLengthError(), fieldName, length);
        }
        return null;
    }

    public static string ValidateExactLength(string value, int length, string fieldName)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Format(UiText.ExactLengthError(), fieldName, length);
        }
        if (value.Length != length)
        {
            return string.Format(UiText.ExactLengthError(), fieldName, length);
        }
        if (!System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStore.ResolveString(-415522799)))
        {
            return string.Format(UiText.ExactLengthError(), fieldName, length);
        }
        return null;
    }

    public static string ValidateOptionalExactLength(string value, int length, string fieldName)
    {
        if (string.IsNullOrEmpty(value))
        {
            // A null or empty value counts as valid because the field is optional; any other value
            // must pass the exact-length check.
            return null;
        }
        return ValidateExactLength(value, length, fieldName);
    }

    public static string ValidateNineCharacterId(string value)
    {
        // This and the following wrappers fix the length and caption, so each message names its
        // own field.
        return ValidateExactLength(value, 9, UiText.NineCharacterIdCaption());
    }

    public static string ValidateOptionalNineCharacterId(string value)
    {
        return ValidateOptionalExactLength(value, 9, UiText.NineCharacterIdCaption());
    }

    public static string ValidateTwentyCharacterCode(string value)
    {
        return ValidateExactLength(value, 20, UiText.TwentyCharacterCodeCaption());
    }

    public static string ValidateOptionalTwentyCharacterCode(string value)
    {
        return ValidateOptionalExactLength(value, 20, UiText.TwentyCharacterCodeCaption());
    }

    public static string ValidateTwentyCharacterName(string value)
    {
        return ValidateExactLength(value, 20, UiText.TwentyCharacterNameCaption());
    }

    public static string ValidateOptionalTwentyCharacterName(string value)
    {
        return ValidateOptionalExactLength(value, 20, UiText.TwentyCharacterNameCaption());
    }

    public static string ValidateNineCharacterRef(string value)
    {
        return ValidateExactLength(value, 9, UiText.NineCharacterRefCaption());
    }

    public static string ValidateOptionalNineCharacterRef(string value)
    {
        return ValidateOptionalExactLength(value, 9, UiText.NineCharacterRefCaption());
    }
}
