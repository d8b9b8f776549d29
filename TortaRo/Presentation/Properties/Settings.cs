using System.Configuration;

namespace TortaRo.Presentation.Properties
{
    /// <summary>
    /// User settings of the client, kept by the .NET settings provider in the user's
    /// configuration file between runs. Defaults: no database file chosen, the server on this
    /// machine (127.0.0.1, port 8890) and the year 2015.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The settings instance shared by the whole program.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Writes the settings to the user's configuration file. Mono's provider writes a setting
        /// still on its default value as empty, so each value is set to itself first and is
        /// written as it reads.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }

        /// <summary>
        /// Path of the local database file; empty until one is chosen.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DataBasePath
        {
            get { return (string)this["DataBasePath"]; }
            set { this["DataBasePath"] = value; }
        }

        /// <summary>
        /// Host name or address of the server.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string ServerName
        {
            get { return (string)this["ServerName"]; }
            set { this["ServerName"] = value; }
        }

        /// <summary>
        /// TCP port of the server.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8890")]
        public ushort ServerPort
        {
            get { return (ushort)this["ServerPort"]; }
            set { this["ServerPort"] = value; }
        }

        /// <summary>
        /// Name of the user who logged in last.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastLogginedUser
        {
            get { return (string)this["LastLogginedUser"]; }
            set { this["LastLogginedUser"] = value; }
        }

        /// <summary>
        /// Whether the password is kept for the next login.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SavePassword
        {
            get { return (bool)this["SavePassword"]; }
            set { this["SavePassword"] = value; }
        }

        /// <summary>
        /// The kept password data; empty when none is kept.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PasswordData
        {
            get { return (string)this["PasswordData"]; }
            set { this["PasswordData"] = value; }
        }

        /// <summary>
        /// Salt of the kept password data; empty when none is kept.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PasswordSalt
        {
            get { return (string)this["PasswordSalt"]; }
            set { this["PasswordSalt"] = value; }
        }

        /// <summary>
        /// Working year.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("2015")]
        public int Year
        {
            get { return (int)this["Year"]; }
            set { this["Year"] = value; }
        }

        /// <summary>
        /// Version number of the client files last downloaded from the server.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CurrentClientVersion
        {
            get { return (int)this["CurrentClientVersion"]; }
            set { this["CurrentClientVersion"] = value; }
        }

        /// <summary>
        /// Name of the default connection.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultConnectionName
        {
            get { return (string)this["DefaultConnectionName"]; }
            set { this["DefaultConnectionName"] = value; }
        }

        /// <summary>
        /// Whether numbers in budgets are aligned right.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AlignBudgetNumbersRight
        {
            get { return (bool)this["AlignBudgetNumbersRight"]; }
            set { this["AlignBudgetNumbersRight"] = value; }
        }

        /// <summary>
        /// Whether numbers in reports are aligned right.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AlignReportNumbersRight
        {
            get { return (bool)this["AlignReportNumbersRight"]; }
            set { this["AlignReportNumbersRight"] = value; }
        }

        /// <summary>
        /// Number of digits shown after the decimal separator.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int DigitsAfterDecimalSeparator
        {
            get { return (int)this["DigitsAfterDecimalSeparator"]; }
            set { this["DigitsAfterDecimalSeparator"] = value; }
        }

        /// <summary>
        /// Whether catalogs open with all groups expanded.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OpenCatalogsExpanded
        {
            get { return (bool)this["OpenCatalogsExpanded"]; }
            set { this["OpenCatalogsExpanded"] = value; }
        }

        /// <summary>
        /// Whether budgets open with all groups expanded.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OpenBudgetsExpanded
        {
            get { return (bool)this["OpenBudgetsExpanded"]; }
            set { this["OpenBudgetsExpanded"] = value; }
        }

        /// <summary>
        /// Whether printing is in colour.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ColoredPrint
        {
            get { return (bool)this["ColoredPrint"]; }
            set { this["ColoredPrint"] = value; }
        }

        /// <summary>
        /// Whether the row header is printed on every page.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PrintRowHeaderOnEveryPage
        {
            get { return (bool)this["PrintRowHeaderOnEveryPage"]; }
            set { this["PrintRowHeaderOnEveryPage"] = value; }
        }

        /// <summary>
        /// Whether the integral indicator is shown automatically.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoShowIntegralIndicator
        {
            get { return (bool)this["AutoShowIntegralIndicator"]; }
            set { this["AutoShowIntegralIndicator"] = value; }
        }

        /// <summary>
        /// Whether payment registers awaiting confirmation are shown on start.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowPaymentRegistersForConfirmationOnStart
        {
            get { return (bool)this["ShowPaymentRegistersForConfirmationOnStart"]; }
            set { this["ShowPaymentRegistersForConfirmationOnStart"] = value; }
        }
    }
}
