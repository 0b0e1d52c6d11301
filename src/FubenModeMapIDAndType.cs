/*
 * Adds a GameDefine.FubenType value to the five inherited map IDs.
 */
using UnityEngine;

public class FubenModeMapIDAndType : FubenModeMapID
{
    public GameDefine.FubenType fubenType;
}
