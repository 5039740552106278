using UnityEngine;

[System.Serializable]
public class PlayersEquipments : MonoBehaviour {
    // Each level absorbs one hit on the head in a game, and adds 1000 s to its clear time.
    public int itsProtectorLevel;

    public virtual int GetProtectorLevel() {
        return itsProtectorLevel;
    }
}
