#if UNITY_ANDROID || UNITY_IPHONE
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Facilitates encryption and decryption of saved game buffers.
    /// </summary>
    /// <param name="encrypt">If set to <c>true</c>, this function should encrypt;
    /// otherwise, it should decrypt.</param>
    /// <param name="data">The input buffer.</param>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
#endif
