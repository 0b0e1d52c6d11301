/*
 * Plain data holders: a rectangle with tip text, and a time/module/result record.
 */
using UnityEngine;

public class RectStr
{
	public Rect m_rect;
	public string m_sTips = string.Empty;
}
internal class SendNewGuyInfo
{
	public uint utcTime = 0u;
	public string module = string.Empty;
	public string result = string.Empty;
}
