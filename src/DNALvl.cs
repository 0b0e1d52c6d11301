/// <summary>
/// Plain record: a level and two integer values.
/// </summary>
public class DNALvl
{
    public ushort lvl;
    public int m_costNum;
    public int m_precent;

}
