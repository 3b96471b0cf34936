/*
 * Button handlers store difficulty 1, 2 or 3 on the shared GlobalControl instance.
 */
using UnityEngine;

public class SetDifficultyScript : MonoBehaviour {

    public int difficulty;

    public void SavePlayerEasy(){
        GlobalControl.Instance.difficulty = 1;     
    }
    public void SavePlayerMedium(){
        GlobalControl.Instance.difficulty = 2;     
    }
    public void SavePlayerHard(){
        GlobalControl.Instance.difficulty = 3;     
    }

}
