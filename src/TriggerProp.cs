/*
 * Handles the player collecting a prop. It plays the coin sound, bumps the GameMgr counter chosen
 * by type and shows how many of that colour are still needed. It then returns the prop to
 * PoolManager and asks GameMgr to check for a pass.
 */
using UnityEngine;

public class TriggerProp : MonoBehaviour 
{
    public int type;

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            SoundManager.Instance.PlayAudio(MusicName.coins);
            // Types 0, 1 and 2 map to yellow, green and blue. Any other type changes no counter
            // but still hides the prop and checks the pass. The shown value is target minus
            // collected: with a target of 5, the third yellow shows 2.
            switch(type)
            {
                case 0:
                    GameMgr.Instance.yellow++;
                    GameInfoViewPresenter.Instance.UpdateYellow(GameMgr.Instance.targetYellow - GameMgr.Instance.yellow);
                    break;
                case 1:
                    GameMgr.Instance.green++;
                    GameInfoViewPresenter.Instance.UpdateGreen(GameMgr.Instance.targetGreen - GameMgr.Instance.green);
                    break;
                case 2:
                    GameMgr.Instance.blue++;
                    GameInfoViewPresenter.Instance.UpdateBlue(GameMgr.Instance.targetBlue - GameMgr.Instance.blue);
                    break;
            }
            PoolManager.Instance.HideObject(gameObject);
            GameMgr.Instance.CheckPass();
        }
    }
}
