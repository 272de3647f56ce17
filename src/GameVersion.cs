/*
 * Stores a four-part version main.sub.tiny.atomic that is parsed from and printed as dot-separated
 * text, with ordering operators and addition of an integer. Comparison goes field by field from
 * main down to atomic.
 */
using System;

public class GameVersion
{
    public int main = 0;
    public int sub = 0;
    public int tiny = 0;
    public int atomic = 0;

    public void Copy(GameVersion v)
    {
        this.main = v.main;
        this.sub = v.sub;
        this.tiny = v.tiny;
        this.atomic = v.atomic;
    }

    public bool IsZero()
    {
        return main == 0 && sub == 0 && tiny == 0 && atomic == 0;
    }

    public static GameVersion Create(String version)
    {
        GameVersion ret = new GameVersion();
        if (version != null)
        {
            string[] list = version.Split('.');
            if (list.Length == 4)
            {
                ret.main = int.Parse(list[0]);
                ret.sub = int.Parse(list[1]);
                ret.tiny = int.Parse(list[2]);
                ret.atomic = int.Parse(list[3]);
            }
        }
        else
        {
            ret.main = 0;
            ret.sub = 0;
            ret.tiny = 0;
            ret.atomic = 0;
        }

        return ret;
    }

    public override bool Equals(object obj)
    {
        GameVersion v = obj as GameVersion;
        return v != null && main == v.main && sub == v.sub && tiny == v.tiny && atomic == v.atomic;
    }

    public static bool operator >(GameVersion v0, GameVersion v1)
    {
        bool isHigher = false;
        if (v0.main > v1.main)
        {
            isHigher = true;
        }
        else if (v0.main < v1.main)
        {
            isHigher = false;
        }
        else if (v0.sub > v1.sub)
        {
            isHigher = true;
        }
        else if (v0.sub < v1.sub)
        {
            isHigher = false;
        }
        else if (v0.tiny > v1.tiny)
        {
            isHigher = true;
        }
        else if (v0.tiny < v1.tiny)
        {
            isHigher = false;
        }
        else if (v0.atomic > v1.atomic)
        {
            isHigher = true;
        }
        else if (v0.atomic < v1.atomic)
        {
            isHigher = false;
        }

        return isHigher;
    }

    public static bool operator <(GameVersion v0, GameVersion v1)
    {
        // Less-than means neither greater nor equal, so for every pair it agrees with >.
        return !(v0 > v1 || v0.Equals(v1));
    }

    public static GameVersion operator +(GameVersion v0, int v1)
    {
        // Each of sub, tiny and atomic is one digit of the sum; a part of ten or more stays out of
        // it and is added back whole, and main keeps every digit above them.
        int sub = v0.sub < 10 ? v0.sub : 0;
        int tiny = v0.tiny < 10 ? v0.tiny : 0;
        int atomic = v0.atomic < 10 ? v0.atomic : 0;
        int totalValue = v0.main * 1000 + sub * 100 + tiny * 10 + atomic;
        totalValue += v1;
        string versionStr = totalValue / 1000 + "." + (totalValue / 100 % 10 + v0.sub - sub) + "."
            + (totalValue / 10 % 10 + v0.tiny - tiny) + "." + (totalValue % 10 + v0.atomic - atomic);
        return Create(versionStr);
    }

    public override int GetHashCode()
    {
        // Equal fields print the same text, so this hash agrees with Equals.
        return ToString().GetHashCode();
    }

    public override string ToString()
    {
        return main + "." + sub + "." + tiny + "." + atomic;
    }

}
