/*
 * One guild level row: a short level, an exp value and a member count.
 */
using UnityEngine;

public class GuildLvlData {
	public short lvl;

	public int exp;

	public int membersNum;
}
