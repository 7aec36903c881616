/*
 * Stand-in for the Photon networking client (PhotonNetwork, PhotonView, the room and its players)
 * and the match server's connection (PhotonServerInterface). No server is reached here: the
 * example start joins the local player to a room it makes, and hands each server message to
 * PhotonServerInterface.Receive, which raises OnServerMessage as the connection would.
 */
using System;
using System.Collections;
using TestPlugins.DesertWars.Protobuff;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public int ownerId;
    public int viewID;
}

public class PhotonPlayer
{
    public int ID;
    public Team Team;

    public Team GetTeam() { return Team; }
}

public class Room
{
    public Hashtable CustomProperties = new Hashtable();
    public bool IsOpen = true;
    public int MaxPlayers;
}

public static class PhotonNetwork
{
    private static int _lastViewId;

    public static Room room;
    public static PhotonPlayer player = new PhotonPlayer { ID = 1 };
    public static bool isMasterClient;

    public static void Disconnect()
    {
        room = null;
        isMasterClient = false;
    }

    public static int AllocateViewID() { return ++_lastViewId; }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        var go = UnityEngine.Object.Instantiate((GameObject) Resources.Load(prefabName));
        go.transform.position = position;
        go.transform.rotation = rotation;
        return go;
    }

    public static void Destroy(GameObject go) { UnityEngine.Object.Destroy(go); }
}

public class PhotonServerInterface
{
    public event Action<DesertWarsServerMessage> OnServerMessage = delegate { };

    public void Receive(DesertWarsServerMessage message) { OnServerMessage(message); }
}
