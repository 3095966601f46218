using System.Configuration;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace Cyvalix.WmsWeigh.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed class AppSetting : ApplicationSettingsBase
    {
        private static AppSetting defaultInstance = (AppSetting)Synchronized(new AppSetting());

        public static AppSetting Default => defaultInstance;

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SerialPortNo
        {
            get
            {
                return (string)this["SerialPortNo"];
            }
            set
            {
                this["SerialPortNo"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("9600")]
        public int Bauderate
        {
            get
            {
                return (int)this["Bauderate"];
            }
            set
            {
                this["Bauderate"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int DataFormat
        {
            get
            {
                return (int)this["DataFormat"];
            }
            set
            {
                this["DataFormat"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("300")]
        public int Interval
        {
            get
            {
                return (int)this["Interval"];
            }
            set
            {
                this["Interval"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int WeightFormat
        {
            get
            {
                return (int)this["WeightFormat"];
            }
            set
            {
                this["WeightFormat"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string Username
        {
            get
            {
                return (string)this["Username"];
            }
            set
            {
                this["Username"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("=")]
        public char Separator
        {
            get
            {
                return (char)this["Separator"];
            }
            set
            {
                this["Separator"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string Password
        {
            get
            {
                return (string)this["Password"];
            }
            set
            {
                this["Password"] = value;
            }
        }
    }
}
