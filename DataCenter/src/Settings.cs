namespace DataCenter {
    using System.Configuration;

    // The generated part of this class stands in Settings.Designer.cs.
    public sealed partial class Settings {

        public Settings() {
            // Mono's settings provider saves each setting that was not read, or still has its
            // default, as an empty value, which the next start reads back in place of the default.
            this.SettingsSaving += (sender, e) => {
                foreach (SettingsProperty property in this.Properties) {
                    object read = this[property.Name];
                }
                foreach (SettingsPropertyValue value in this.PropertyValues) {
                    if (value.UsingDefaultValue) {
                        value.SerializedValue = value.Property.DefaultValue;
                    }
                }
            };
        }
    }
}
