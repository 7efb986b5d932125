namespace PS3.PROXi.Http
{
    /// <summary>
    /// Called for each request: the requested url, and the local file that answered it or an empty string.
    /// </summary>
    public delegate void UpdataLogMsg(string url, string extraText);
}
