/*
 * Moves a projectile to its target with a DOTween tween and deals damage when the tween completes.
 * FlyAndDamage stores the target, damage and crit flag that Finish later reads. Finish then hits
 * the target, optionally spawns a crit popup, plays particles, hides the mesh and destroys the
 * object after 0.3 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class ChessProjectile : MonoBehaviour
{
    public int Damage;
    private ChessLogic TargetLogic;
    private int DMG;
    public ParticleSystem Parts;
    private bool Proc;
    public GameObject CritNum;

    void Start()
    {
        
    }

    public void FlyAndDamage(int Damage, ChessLogic Target, bool ProcCrit)
    {
        // The tween is started before the fields below are assigned, which works because Finish
        // runs only when the 0.3–0.4 second flight ends.
        transform.DOLocalMove(Target.transform.position, Random.Range(0.3f, 0.4f)).OnComplete(Finish).SetEase(Ease.InCubic);
        transform.eulerAngles = new Vector3(-90, 0, 0);
        TargetLogic = Target;
        DMG = Damage;
        Proc = ProcCrit;
    }

    public void Finish()
    {
        // Unity's overloaded null check is also true for a target destroyed during the flight, so
        // damage is skipped in that case.
        if (TargetLogic != null)
        {
            TargetLogic.GetDamage(DMG);
        }
        if (Proc)
        {
            GameObject CritPopup = Instantiate(CritNum);
            CritPopup.transform.position = transform.position;
            CritPopup.GetComponent<ShowSomeDamage>().ActivateCrit(DMG.ToString(), new Color(1f, 0f, 0f), transform.position);
        }
        Parts.Play();
        GetComponent<MeshRenderer>().enabled = false;
        // The 0.3 second delay lets the particles play after the mesh has been hidden.
        Destroy(gameObject,0.3f);
    }
}
