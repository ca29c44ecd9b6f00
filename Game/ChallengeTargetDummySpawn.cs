/*
 * Fades a spawned dummy's sprite in from transparent to its own colour over spawnTime, and keeps
 * its colliders off until the fade completes.
 */
using UnityEngine;

public class ChallengeTargetDummySpawn : MonoBehaviour
{
    public SpriteRenderer sprite;
    public Collider[] colliders;

    public float spawnTime = 1.0f;

    private Color colorOff = new Color(1f, 1f, 1f, 0f);
    private Color originalColor;

    private void Start()
    {
        SetColliderActive(false);

        // The colour set on the sprite is saved before it is made transparent, because it is the
        // target of the tween.
        originalColor = sprite.color;
        sprite.color = colorOff;

        // The fade follows time scale, so it pauses while the game is paused, and the colliders
        // stay off until then.
        LeanTween.color(sprite.gameObject, originalColor, spawnTime).setOnComplete(SpawnCompleted).setIgnoreTimeScale(false);
    }

    private void SetColliderActive(bool value)
    {
        for(int i = 0; i < colliders.Length; i++)
        {
            colliders[i].gameObject.SetActive(value);
        }
    }

    private void SpawnCompleted()
    {
        SetColliderActive(true);
        // Only this component is destroyed; the dummy and its now-active colliders stay.
        Destroy(this);
    }
}
