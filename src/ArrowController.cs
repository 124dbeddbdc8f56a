/*
 * Drives a drag arrow for moving or selling player pieces on a 7-by-6 field grid. Pressing picks
 * the occupied cell nearest the mouse ray hit, holding stretches the arrow from that cell to the
 * cursor, and releasing either moves the piece into an allowed empty cell, sells it on the sell
 * grid, or opens its info window after a near-stationary click. Each move or sale updates the
 * field's parallel per-cell arrays together and then calls CheckSlots.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public Vector3 Target;
    public Vector3 Source;
    public Camera MainCam;
    public FieldData Field;
    public GameObject SourceChess;
    private SpriteRenderer Rend1;
    private SpriteRenderer Rend2;
    private SpriteRenderer Rend3;
    public Transform Body;
    public Transform Circ;
    public bool FoundChess;
    Vector2 SourceID;
    public Transform SellGrid;
    public ChessGUI GUI;
    Vector3 OriginalPoint;
    public ParticleSystem PartsSell;

    void Start()
    {
        Rend1 = GetComponent<SpriteRenderer>();
        Rend2 = transform.GetChild(0).GetComponent<SpriteRenderer>();
        Rend3 = transform.GetChild(1).GetComponent<SpriteRenderer>();

        // Parks the arrow far off-screen until a drag starts; the same far position is also used
        // as the idle value of Source.
        transform.position = new Vector3(9999f, 0f, 0f);
    }

    void Update()
    {
        if(GUI.AllowControls) {
            if(Input.GetMouseButtonDown(0)) {
                RaycastHit hit;
                Physics.Raycast(MainCam.ScreenPointToRay(Input.mousePosition), out hit);

                // Scans every cell within 0.33 units of the hit point; a matching empty cell
                // clears FoundChess, so pressing near empty ground starts no drag.
                for(int i = 0; i < 7; i ++) {
                    for(int i2 = 0; i2 < 6; i2 ++) {
                        if(Vector3.Distance(Field.Grids[i, i2].position, hit.point) < 0.33f) {
                            if(Field.Chess[i, i2] != null) {
                                Source = Field.Grids[i, i2].position;
                                SourceChess = Field.Chess[i, i2];
                                SourceID = new Vector2(i, i2);
                                FoundChess = true;
                                OriginalPoint = hit.point;
                                break;
                            } else {
                                FoundChess = false;
                                Source = new Vector3(9999f, 0f, 0f);
                            }
                        }
                    }
                }
            }

            if(Input.GetMouseButtonUp(0)) {

                //=============================
                //==*** Определение цели
                //=============================
                if(!Field.Enemies[(int)SourceID.x, (int)SourceID.y]) {
                    for(int i = 0; i < 7; i ++) {
                        for(int i2 = 0; i2 < 6; i2 ++) {
                            // A drop is accepted only from a non-enemy cell, into an empty cell
                            // whose column is not 3, 4 or 5, within 0.33 units of the arrow tip.
                            if(i != 3 && i != 4 && i != 5 && Vector3.Distance(Field.Grids[i, i2].position, transform.position) < 0.33f && Field.Chess[i, i2] == null && SourceChess != null) {
                                Target = Field.Grids[i, i2].position;
                                Vector3 dif = Target - SourceChess.transform.position;
                                // Both tweens are blendable, so the 0.5 s slide and a 0.3-unit hop
                                // that rises and returns over two 0.25 s loops combine into one
                                // arc.
                                SourceChess.transform.DOBlendableMoveBy(dif, 0.5f);
                                SourceChess.transform.DOBlendableMoveBy(new Vector3(0, 0.3f, 0), 0.25f).SetLoops(2, LoopType.Yoyo);

                                SourceChess.GetComponent<ChessLogic>().Coordinates = new Vector2(i, i2);

                                // Each parallel array moves its entry from the source cell to the
                                // target, and 666 is written into the vacated tier and type
                                // entries, the same value that selling writes.
                                Field.Chess[i, i2] = SourceChess;
                                SourceChess = null;
                                Field.Chess[(int)SourceID.x, (int)SourceID.y] = null;

                                Field.Friends[(int)SourceID.x, (int)SourceID.y] = false;
                                Field.Friends[i, i2] = true;

                                Field.Tiers[i, i2] = Field.Tiers[(int)SourceID.x, (int)SourceID.y];
                                Field.Tiers[(int)SourceID.x, (int)SourceID.y] = 666;

                                Field.ArrayOfChess[i, i2] = Field.ArrayOfChess[(int)SourceID.x, (int)SourceID.y];
                                Field.ArrayOfChess[(int)SourceID.x, (int)SourceID.y] = 666;

                                Field.CheckSlots();
                                break;
                            }
                        }

                        
                    }
                }

                //=============================
                //==*** Продажа чесса
                //=============================
                if(Vector3.Distance(SellGrid.position, transform.position) < 0.33f && !Field.Enemies[(int)SourceID.x, (int)SourceID.y]) {
                    // Selling credits the piece's SellCost to gold, then clears the cell in every
                    // array before slots are recomputed.
                    Field.GetComponent<ChessGameplay>().Gold += SourceChess.GetComponent<ChessBase>().SellCost;
                    PartsSell.Play();
                    Destroy(Field.Chess[(int)SourceID.x, (int)SourceID.y]);
                    Field.Chess[(int)SourceID.x, (int)SourceID.y] = null;
                    Field.ArrayOfChess[(int)SourceID.x, (int)SourceID.y] = 666;
                    Field.Tiers[(int)SourceID.x, (int)SourceID.y] = 666;
                    Field.Friends[(int)SourceID.x, (int)SourceID.y] = false;
                    Field.CheckSlots();
                }

                //=============================
                //==*** Вызов окна с информацией о чессе
                //=============================
                if(Vector3.Distance(transform.position, OriginalPoint) < 0.07f) {
                    if (SourceChess != null) {
                        GUI.OpenChess(SourceChess.GetComponent<ChessLogic>());
                    }
                    FoundChess = false;
                }
            }

            if(Input.GetMouseButton(0)) {
                if(FoundChess) {
                    RaycastHit hit;
                    if(Physics.Raycast(MainCam.ScreenPointToRay(Input.mousePosition), out hit)) {
                        // Lifts the arrow 0.03 units above the surface the ray hits.
                        transform.position = new Vector3(hit.point.x, hit.point.y + 0.03f, hit.point.z);
                    }

                    // Body length changes linearly with drag distance; at 0.5 units, x scale is
                    // -0.5*3.1+1.2 = -0.35.
                    Body.localScale = new Vector3(-Vector3.Distance(Source, transform.position) * 3.1f + 1.2f, 0.5f, 1f);
                    transform.LookAt(Source);
                    transform.eulerAngles = new Vector3(-90f, transform.eulerAngles.y, transform.eulerAngles.z + 90f);

                    // Circ marks the picked cell.
                    Circ.position = Source;
                } else {
                    transform.position = new Vector3(9999f, 0f, 0f);
                }
                
            } else {

                transform.position = new Vector3(9999f, 0f, 0f);
                FoundChess = false;
                
            }

            //=============================
            //==*** Затухание
            //=============================
            float Fade;

            // The arrow fades in with distance from Source: it is transparent up to 0.25 units and
            // opaque from 0.5 units; at 0.375, Fade = 0.375*4-1 = 0.5.
            Fade = Vector3.Distance(Source, transform.position) * 4f - 1f;
            Fade = Mathf.Max(Fade, 0f);
            Fade = Mathf.Min(Fade, 1f);

            Rend1.color = new Color(0f, 0f, 0f, Fade);
            Rend2.color = new Color(0f, 0f, 0f, Fade);
            // The second child's renderer stays fully opaque at any distance.
            Rend3.color = new Color(0f, 0f, 0f, 1f);
        }
    }
}
