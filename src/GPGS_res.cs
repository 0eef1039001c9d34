/// <summary>
/// Keeps the achievement identifier strings as compile-time constants, so code refers to each
/// achievement by field name.
/// </summary>
public static class GPGS_res
{

    public const string achievement_solitaire_pro = "ACHIEVEMENT_ID_SOLITAIRE_PRO";


    public const string achievement_mid_level = "ACHIEVEMENT_ID_MID_LEVEL";


    public const string achievement_pro = "ACHIEVEMENT_ID_PRO";


    public const string achievement_rookie = "ACHIEVEMENT_ID_ROOKIE";


    public const string achievement_solitaire_beginner = "ACHIEVEMENT_ID_SOLITAIRE_BEGINNER";


}
