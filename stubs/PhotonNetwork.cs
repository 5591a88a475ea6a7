// Stand-in for the Photon multiplayer service's PhotonNetwork: there is no server here, so
// Disconnect only says that the session is left.
public static class PhotonNetwork
{
    public static void Disconnect()
    {
        System.Console.WriteLine("Photon disconnected");
    }
}
