/*
 * Switches the Animator's isDefault bool back and forth: the default pose lasts 20 seconds and the
 * variation 3. The timer uses unscaled time, so the animation keeps cycling while the game is
 * paused.
 */
using UnityEngine;

public class TavernBartenderController : MonoBehaviour
{
    private Animator anim;
    private float timer;
    private float timeToChange;
    private bool isDefault = true;
    private float timeToChangeDefault = 20f;
    private float timeToChangeVariation = 3f;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        timer = 0f;
        timeToChange = timeToChangeDefault;
    }
    
    void Update()
    {
        timer += Time.unscaledDeltaTime;
        if (timer >= timeToChange)
        {
            this.isDefault = !this.isDefault;
            anim.SetBool("isDefault", this.isDefault);
            // After switching to the variation the next switch is 3 s away, and after switching
            // back to default it is 20 s away.
            timeToChange = this.isDefault ? this.timeToChangeDefault : this.timeToChangeVariation;
            timer = 0;
        }
    }
}
