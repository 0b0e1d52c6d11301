/// <summary>
/// Holds a move flag and a skill reference, with no behavior of its own.
/// </summary>
internal class CMyControls
{
    public bool bMove;

    public CSkill skill;
}
