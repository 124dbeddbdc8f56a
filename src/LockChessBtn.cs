using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button that locks the shop, so the next round keeps the same pack; a second press unlocks it.
/// </summary>
public class LockChessBtn : MonoBehaviour
{
    private float StartScale;
    public bool Locked;
    public Image LockImage;
    public Sprite LockedSprite;
    public Sprite UnlockedSprite;

    void Start()
    {
        StartScale = transform.localScale.x;
    }

    public void DownState()
    {
        transform.localScale = new Vector3(StartScale * 0.85f, StartScale * 0.85f, 1f);
    }

    public void UpState()
    {
        transform.localScale = new Vector3(StartScale, StartScale, 1f);
        Locked = !Locked;
        LockImage.sprite = Locked ? LockedSprite : UnlockedSprite;
    }
}
