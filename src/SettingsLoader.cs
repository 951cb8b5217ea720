using System;
using System.Reflection;

/// <summary>
/// The third login loader: the app's settings (FeatureFlags) as the server holds them for this
/// user. Each field of the answer sets the flag of the same name; flags the answer leaves out keep
/// their values.
/// </summary>
internal class SettingsLoader
{
    public bool Load()
    {
        RecordBuilder builder = new RecordBuilder();
        builder.AddString("COMANDO", "IMPOSTAZIONI");
        builder.AddString("DEVICE", AppState.DeviceId);
        builder.AddString("USERID", AppState.UserId);
        builder.AddString("COMPANYID", AppState.CompanyId);
        byte[] data = new byte[0];
        if (!Dialogs.SendRequest(builder.Serialize(), ref data))
        {
            return false;
        }

        RecordReader reader = new RecordReader(data);
        while (reader.ReadNextBlock())
        {
            foreach (PropertyInfo flag in typeof(FeatureFlags).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                string text = reader.GetString2(flag.Name);
                if (flag.CanWrite && TextParser.HasText(text))
                {
                    flag.SetValue(null, ParseValue(flag.PropertyType, text));
                }
            }
        }
        return true;
    }

    private static object ParseValue(Type type, string text)
    {
        if (type == typeof(bool))
        {
            return TextParser.ParseFlag(text);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, text, true);
        }
        if (type == typeof(decimal))
        {
            return TextParser.ParseDecimal(text);
        }
        return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
