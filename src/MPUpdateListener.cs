/*
 * Callbacks for multiplayer updates, mostly in Blue and Red pairs so a receiver can route each
 * update to the matching player's side. Every callback gets the sender's participant id first,
 * then the values carried by that update.
 */
using UnityEngine;

public interface MPUpdateListener {
    /** Called when an update is received for the Blue player*/
    void BlueUpdateReceived(string participantId, float power, int shell);

    /** Called when an update is received for the Red player*/
    void RedUpdateReceived(string participantId, float power, int shell);

    /// <summary>
    /// Start updates carry setup values: maximum health plus integer colour and decal values,
    /// instead of per-turn state.
    /// </summary>
    void BlueStartUpdateReceived(string participantId, float maxhealth, int color, int decal);
    void RedStartUpdateReceived(string participantId, float maxhealth, int color, int decal);
    void BlueMoveUpdateReceived(string participantId, float angle);
    void RedMoveUpdateReceived(string participantId, float angle);
    void BlueHealthUpdateReceived(string participantId, float health);
    void RedHealthUpdateReceived(string participantId, float health);
    void BlueTankMoveUpdateReceived(string participantId, int messageNum, float x, float y, float angle);
    void RedTankMoveUpdateReceived(string participantId, int messageNum, float x, float y, float angle);
    void ProjUpdateReceived(string participantId, float x, float y);
    /// <summary>
    /// The explosion-position callbacks carry a turnID, so a position can be matched to the turn it
    /// belongs to.
    /// </summary>
    void ExPosUpdateReceived(string participantId, float x, float y, int turnID);
    void ExPosReceived(string participantId, int turnID);
    void CheckExPos(string participantId, float x, float y, int turnID);
    void AddonDataReceived(string participantId, int addon);
    void BlueGameStartData(string participantId, int turnID);
    void RedGameStartData(string participantId, int turnID);
}
