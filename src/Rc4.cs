/// <summary>
/// 使用的时候，客户端、服务器端都new一个自己的实例、并且初始化好之间的KEY值
/// </summary>
public class Rc4
{
    /// <summary>
    /// Implements the RC4 stream cipher: Setup fills the 256-entry permutation from the key, and
    /// Process XORs bytes in place with the keystream. The permutation and both indices carry over
    /// between Process calls, so both sides must feed the same bytes in the same order.
    /// </summary>
    private uint[] _perm;
    private uint _index1;
    private uint _index2;

    public Rc4(int[] keybytes)
    {
        _perm = new uint[256];
        this.Setup(keybytes);
    }

    public static int[] _keys = new int[64];	//密钥占位，需与服务器一致

    public void Process(byte[] data, uint len, uint begin)
    {
        uint i = 0;
        uint x = 0;
        uint y = 0;
        uint z = 0;
        uint a = 0;
        for (i = begin; i < begin + len; i++)
        {
            // The indices are never reduced when stored, only when used; since 256 divides 2^32,
            // uint wraparound leaves every mod-256 result unchanged.
            x = (_index1 += 1) % 256;
            y = (_index2 += _perm[x]) % 256;
            z = _perm[x];
            _perm[x] = _perm[y];
            _perm[y] = z;
            a = (_perm[x] + _perm[y]) % 256;
            z = data[i] ^ _perm[a];
            data[i] = (byte)z;
        }
    }

    public void SetIndex(uint index1, uint index2)
    {
        _index1 = index1;
        _index2 = index2;
    }

    public uint GetIndex1()
    {
        return _index1;
    }

    public uint GetIndex2()
    {
        return _index2;
    }

    public void Setup(int[] keybytes)
    {
        _index1 = _index2 = 0;
        uint i = 0;
        for (i = 0; i < 256; i++)
            _perm[i] = i;

        uint j = 0;
        uint h = 0;
        for (i = 0; i < 256; i++)
        {
            // Shorter keys repeat; a 64-entry key is cycled four times.
            j = (uint)((j + _perm[i] + keybytes[i % keybytes.Length]) % 256);
            h = _perm[i];
            _perm[i] = _perm[j];
            _perm[j] = h;
        }
    }
}
