// Texts from the ConstStringData table in the app's language (English unless it is Chinese).
public static class CommonString
{
    public static string GetStringByID(uint id)
    {
        var data = Singleton<ConfigManager>.Instance.ConstStringData.GetData(id);
        return Main.AppLanguage == EAppLanguage.SimpleChinese ? data.Text_CN : data.Text_EN;
    }
}
