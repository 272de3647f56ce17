using UnityEngine;

/// <summary>
/// Various math functions.
/// </summary>

public static class NGUIMath
{
	/// <summary>
	/// Converts hexadecimal to decimal.
	/// </summary>

	[System.Diagnostics.DebuggerHidden]
	[System.Diagnostics.DebuggerStepThrough]
	static public int HexToDecimal (char ch)
	{
		// A character that is not a hex digit falls through and returns 0xF rather than failing.
		switch (ch)
		{
			case '0': return 0x0;
			case '1': return 0x1;
			case '2': return 0x2;
			case '3': return 0x3;
			case '4': return 0x4;
			case '5': return 0x5;
			case '6': return 0x6;
			case '7': return 0x7;
			case '8': return 0x8;
			case '9': return 0x9;
			case 'A':
			case 'a': return 0xA;
			case 'B':
			case 'b': return 0xB;
			case 'C':
			case 'c': return 0xC;
			case 'D':
			case 'd': return 0xD;
			case 'E':
			case 'e': return 0xE;
			case 'F':
			case 'f': return 0xF;
		}
		return 0xF;
	}
	
	/// <summary>
	/// Convert a decimal value to hexadecimal.
	/// </summary>
	
	[System.Diagnostics.DebuggerHidden]
	[System.Diagnostics.DebuggerStepThrough]
	static public string DecimalToHex24(int num)
	{
		// Keeps only the low 24 bits, e.g. 0x12345678 → "345678".
		num &= 0xFFFFFF;
		return num.ToString("X6");
	}
	
	/// <summary>
	/// Convert a decimal value to hexadecimal.
	/// </summary>

    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    static public string DecimalToHex32(int num)
    {
        // Negative values show their two's complement, e.g. -1 → "FFFFFFFF".
        return num.ToString("X8");
    }

	/// <summary>
	/// Convert the specified color into an integer.
	/// </summary>

	[System.Diagnostics.DebuggerHidden]
	[System.Diagnostics.DebuggerStepThrough]
	static public int ColorToInt(Color c)
	{
		// Packs as 0xRRGGBBAA, e.g. opaque red → 0xFF0000FF. Red sits in the sign bit, so opaque
		// white gives -1. Components outside 0..1 spill into the neighbouring bytes.
		int retVal = 0;
		retVal |= Mathf.RoundToInt(c.r * 255f) << 24;
		retVal |= Mathf.RoundToInt(c.g * 255f) << 16;
		retVal |= Mathf.RoundToInt(c.b * 255f) << 8;
		retVal |= Mathf.RoundToInt(c.a * 255f);
		return retVal;
	}
}
