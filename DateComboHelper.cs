/*
 * Fills WinForms combo boxes with years and month names, and offers small string and number-format
 * helpers. The year list is built around the saved settings year, the fixed year 2009 and the
 * current year. Month names come from the culture that UiText names. GetSelectedMonth turns a
 * combo index back into a month number, using the same includeAll layout that FillMonthCombo
 * built. GetNumberFormat keeps the format it last built in two static fields and rebuilds it only
 * when the digits setting changes.
 */
using System.Globalization;

internal sealed class DateComboHelper
{
	public DateComboHelper() {}
	/// <summary>
	/// -1 never equals a clamped digit count (0 to 20), so the first call with useDefault false
	/// always builds a format.
	/// </summary>
	private static int	cachedDigits	= -1;
	private static string	cachedFormat	= UiText.GetDefaultNumberFormat();
	
	public static void FillYearCombo(System.Windows.Forms.ComboBox combo)
	{
		int year = TortaRo.Presentation.Properties.Settings.Default.Year;
		int first = year;
		int last = year;
		// Example: a settings year of 2012 in 2024 gives first = min(2012, 2009, 2024) - 10 = 1999
		// and last = 2024 + 20 = 2044.
		first = System.Math.Min(first, 2009);
		last = System.Math.Max(last, 2009);
		System.DateTime now = System.DateTime.Now;
		int currentYear = now.Year;
		first = System.Math.Min(first, currentYear);
		last = System.Math.Max(last, currentYear);
		first -= 10;
		last += 20;
		combo.Items.Clear();
		for (int y = first; y <= last; y++)
			combo.Items.Add(y);
		// The range always spans at least 1999 to 2029, so the boxed 2015 matches an added item.
		combo.SelectedItem = 2015;
	}
	
	public static void FillMonthCombo(System.Windows.Forms.ComboBox combo, bool includeAll)
	{
		System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(UiText.GetCultureName());
		
		combo.Items.Clear();
		if (includeAll)
			combo.Items.Add(UiText.GetAllMonthsText());
		// MonthNames has 13 entries, and the last one is blank for 12-month calendars, so entries
		// that are empty after trimming are skipped.
		foreach (string monthName in culture.DateTimeFormat.MonthNames) {
			if (monthName.Trim() != string.Empty)
				combo.Items.Add(monthName);
		}
		// Both indexes select the eleventh month. With includeAll, index 0 is the "all" entry and
		// January is at index 1.
		if (includeAll)
			combo.SelectedIndex = 11;
		else
			combo.SelectedIndex = 10;
	}
	
	public static void FillMonthComboDefault(System.Windows.Forms.ComboBox combo)
	{
		DateComboHelper.FillMonthCombo(combo, false);
	}
	
	public static string GetMonthName(int month)
	{
		return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
	}
	
	public static int GetSelectedMonth(System.Windows.Forms.ComboBox combo, bool includeAll)
	{
		int month = 0;
		// With includeAll, index 0 (the "all" entry) gives 0, and index n gives month n. Without
		// it, the index is shifted by one. No selection (-1) gives -1 or 0.
		if (includeAll)
			month = combo.SelectedIndex;
		else
			month = combo.SelectedIndex + 1;
		return month;
	}
	
	public static string ToSingleLine(string text)
	{
		// A null input gives an empty string. Otherwise every Environment.NewLine is replaced by
		// the resolved resource string.
		if (text == null)
			return string.Empty;
		return text.Replace(System.Environment.NewLine, ResourceStore.ResolveString(-415565613));
	}
	
	public static string MakeSafeFileName(string name, string extension)
	{
		char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
		foreach (char invalidChar in invalidChars)
			name = name.Replace(invalidChar, ' ');
		// Example: for ".txt", maxLength is 249. A longer name is cut to 248 characters, so the
		// result is 252 characters long.
		int maxLength = 254 - extension.Length - 1;
		if (name.Length > maxLength)
			name = name.Substring(0, maxLength - 1);
		return name + extension;
	}
	
	public static string GetNumberFormat(bool useDefault)
	{
		if (useDefault)
			return UiText.GetDefaultNumberFormat();
		int digits = TortaRo.Presentation.Properties.Settings.Default.DigitsAfterDecimalSeparator;
		// The digit count is clamped to 0 through 20. With 2 digits, the format is the prefix
		// followed by "##".
		if (digits < 0)
			digits = 0;
		if (digits > 20)
			digits = 20;
		if (digits != DateComboHelper.cachedDigits) {
			DateComboHelper.cachedFormat = UiText.GetNumberFormatPrefix() + new string('#', digits);
			DateComboHelper.cachedDigits = digits;
		}
		return DateComboHelper.cachedFormat;
	}
}
