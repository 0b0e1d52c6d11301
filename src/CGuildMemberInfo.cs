/// <summary>
/// Holds one guild member or applicant: user ID, name, level and job.
/// </summary>
public class CGuildMemberInfo
{
    public uint m_IUserID;
    public string m_sMemberName = "";
    public ushort m_hMemberLevel = 1;
    public int m_iJob = 1;
}
