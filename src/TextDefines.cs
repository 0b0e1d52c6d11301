// Text ids and language names that the code looks up.

/// <summary>
/// systemtext ids of the guild screen's labels (COrganization). The table must hold these rows.
/// </summary>
public enum SSystemTextDefine
{
    ESYSTEMTEXT_Tip = 2000,
    ESYSTEMTEXT_Organization_Lvl,
    ESYSTEMTEXT_Organization_Boss,
    ESYSTEMTEXT_Organization_Property,
    ESYSTEMTEXT_Organization_Asset,
    ESYSTEMTEXT_Organization_Contribution,
    ESYSTEMTEXT_Organization_SelfMedal,
    ESYSTEMTEXT_Organization_Skill,
    ESYSTEMTEXT_Organization_Store,
    ESYSTEMTEXT_Organization_War,
    ESYSTEMTEXT_Organization_Exp,
    ESYSTEMTEXT_Organization_MoniName,
    ESYSTEMTEXT_Organization_MoniBoard,
    ESYSTEMTEXT_Organization_Donate,
    ESYSTEMTEXT_Guild_Donate_Combine,
    ESYSTEMTEXT_Guild_Lvl,
    ESYSTEMTEXT_Guild_Manange,
    ESYSTEMTEXT_Guild_WarFeeTip,
}

public class SSystemPromptDefine
{
    /// <summary>
    /// systemtext ids of prompts.
    /// </summary>
    public enum ESystemPrompt
    {
        SYSTEMPROMPT_Guild_KuaFu_Not_Open = 2100,
    }
}

/// <summary>
/// systemtext ids of the skin screens' titles (RoleClothesSkin, RoleWeaponSkin).
/// </summary>
public enum PlayerSystemText_Message
{
    ChooseClothes = 2200,
    ChooseWeapon,
}

/// <summary>
/// The language names compared with GameDefine.LangueType, as values of its type.
/// </summary>
public static class LangueType
{
    public const GameDefine.ELANGUE_TYPE Chinese = GameDefine.ELANGUE_TYPE.CHINESE;
    public const GameDefine.ELANGUE_TYPE English = GameDefine.ELANGUE_TYPE.ENGLISH;
}

public class SplitString
{
    public static class ELanguage
    {
        // ELANGUE_TYPE has no Taiwan language: MAX, which is no setting, so the check stays off.
        public const GameDefine.ELANGUE_TYPE TAIWAN = GameDefine.ELANGUE_TYPE.MAX;
    }
}

/// <summary>
/// The VIP life attributes by GameDefine.EATTRIBUTE_TYPE id; CVip pairs strength with diplomacy
/// and intelligence with knowledge.
/// </summary>
public class Character
{
    public enum attribute
    {
        strength = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY,
        luck = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY,
        energy = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY,
        intelligence = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE,
    }
}
