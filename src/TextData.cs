/*
 * A key-to-string entry whose value starts as an empty string.
 */
using UnityEngine;

public class TextData {
	public int _key;

    public string _value = string.Empty;
}
