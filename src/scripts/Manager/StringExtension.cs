public static class StringExtension
{
    public static int ToInt(this string value)
    {
        int result;
        int.TryParse(value, out result);
        return result;
    }

    public static float ToFloat(this string value)
    {
        float result;
        float.TryParse(value, out result);
        return result;
    }

    public static bool ToBool(this string value)
    {
        bool result;
        bool.TryParse(value, out result);
        return result;
    }
}
