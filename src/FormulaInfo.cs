/*
 * Describes a formula entry and sorts entries by ware quality through the shared item comparer,
 * breaking ties by ID.
 */
using System.Collections.Generic;
using System.Collections;

public class FormulaInfo
{
    public enum ESORT_TYPE
    {
        NONE,
        QUALITY_MAX_MIN,
    }
    public int _id;
    public string _name = string.Empty;
    public CWare _ware;
    public int _type;

    public class QualityMaxToMin : IComparer<FormulaInfo>
    {

        public int Compare(FormulaInfo x, FormulaInfo y)
        {
            // Entries without a ware or a template compare as equal, so their relative order is
            // undefined.
            if (x == null || y == null || x._ware == null || y._ware == null || x._ware.template == null || y._ware.template == null)
            {
                return 0;
            }
            int iQuality = new CUserItemData.FightDefultSort().Compare(x._ware, y._ware);

            if (iQuality != 0)
            {
                return iQuality;
            }


            // id
            iQuality = y._id - x._id;
            return iQuality;
        }
    }
}
