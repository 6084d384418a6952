/// <summary>
/// Packs bool flags into the bits of an int and reads or sets single bits or runs of bits. Index 0
/// is the lowest bit.
/// </summary>
public static class IBit
{
    /// <summary>
    /// 转换布尔数组到Int
    /// </summary>
    public static int BoolArrayToInteger(bool[] ba)
    {
        int number = 0;

        for (int i = 0; i < ba.Length; ++i)
        {
            if (ba[i])
                number |= 1 << (i & 31);
        }
        return number;
    }

    /// <summary>
    /// C# masks an int shift count to its low 5 bits, so with count above 32, entry 32 reads bit 0
    /// again.
    /// </summary>
    public static bool[] IntegerToBoolArray(int number, int count = 32)
    {
        var ba = new bool[count];
        for (var i = 0; i < count; ++i)
        {
            if (((number >> i) & 1) == 1)
                ba[i] = true;
            else
                ba[i] = false;
        }

        return ba;
    }

    //从Int获取想要的bool位
    public static bool GetBoolFromInt(int number, int bitCount)
    {
        return ((number >> bitCount) & 1) == 1;
    }

    /// <summary>
    /// 转换数据中的某个bool位，通过 current |= (1 << bitCount)
    /// </summary>
    public static int SetInt(int number, int bitCount, bool isTrue)
    {
        if (isTrue)
            return number | (1 << bitCount);
        else
            return number & ~(1 << bitCount);
    }

    //总结
    //置1：a | (1 << k)
    //置0：a & ~(1 << k)
    //取反：a ^ (1 << k)
    //取值：a & (1 << k)

    public static int SetInt(int number, int from, int to, bool isTrue)
    {
        // The from argument counts from 1. For example from=2 and to=3 builds binary 11, which is
        // shifted left by 1 to binary 110: bit indexes 1 and 2.
        int temp = 0;
        for (int i = 0; i < to - from + 1; i++)
            temp |= (1 << (i & 31));

        temp <<= from - 1;
        return isTrue ? number | temp : number & ~temp;
    }
}
