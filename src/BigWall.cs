/*
 * Before removal, spawns an active shatter effect at the wall, plays sound rocks1 or rocks2, and
 * starts lavazone music unless it is already playing.
 */
using UnityEngine;

public class BigWall : MonoBehaviour {

    public void BeforeDestroy()
    {
        GameObject effect = (GameObject)Instantiate(EffectCollection.GlassShatter, transform.position, transform.localRotation);
        effect.SetActive(true);
        bussounds.main.PlaySound("rocks" + Random.Range(1, 3));
        if(!bussounds.main.isSongPlaying("lavazone"))
        {
            bussounds.main.PlayMusic("lavazone");
        }
    }
}
