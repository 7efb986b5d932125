namespace PS3.PROXi.Http
{
    /// <summary>
    /// Called once when a client is disposed.
    /// </summary>
    public delegate void DestroyDelegate(Client client);
}
