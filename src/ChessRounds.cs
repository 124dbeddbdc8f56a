/*
 * Runs the round loop. Start waits briefly and then calls FirstRound, which after a two-second
 * tween calls FinallyNewRound. That method advances the round, pays gold and exp, refreshes the
 * pack unless it is locked, checks both sides' Hp and starts the next round's intro.
 * FightPhazeStart starts a 60-second countdown; when the timer runs out or Space is pressed,
 * NewRound is called, and ReadyForNext limits this to a single queued transition per round.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;

public class ChessRounds : MonoBehaviour
{
    public int CurrentRound;
    public float FightTimer;
    public bool FightProcessing;

    public ChessEnemyAI Enemy;
    public MainPopVidget MainPop;
    public ChessGameplay Gameplay;
    public ChessGUI GUI;
    public RectTransform Extra;

    public ShowBegins Show;
    public GamplayField GameField;
    public FieldData FieldDat;
    
    public TextMeshProUGUI TimerT;

    public LockChessBtn LockBtn;
    private bool ReadyForNext;

    void Start()
    {
        CurrentRound = 0;
        FightProcessing = false;
        // A 0.01-second scale tween serves as a short delay; FirstRound ignores ReadyForNext, so
        // the first round always starts.
        transform.DOScale(new Vector3(1,1,1), 0.01f).OnComplete(FirstRound);
    }

    public bool CheckIfNotNeutral()
    {
        bool NotNeutral = true;
        // Rounds 1, 2, 3, 10, 15, 20, 25 and 30 return false.
        if (CurrentRound == 1 || CurrentRound == 2 || CurrentRound == 3 || CurrentRound == 10 || CurrentRound == 15 || CurrentRound == 20 || CurrentRound == 25 || CurrentRound == 30)
        {
            NotNeutral = false;
        }

        return NotNeutral;
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Skipping a fight stops its timer too, or it would end a later round by itself.
            FightProcessing = false;
            NewRound();
        }
        
        if (FightProcessing)
        {
            FightTimer -= Time.deltaTime;
            if (FightTimer <= 0)
            {
                FightProcessing = false;
                NewRound();
            }
            TimerT.text = Mathf.FloorToInt(FightTimer).ToString();
        }
    }

    public void FightPhazeStart()
    {
        GameField.PreRoundCopy();
        GUI.CloseAll();
        GUI.HideControls();
        GUI.AllowControls = false;
        FightProcessing = true;
        FightTimer = 60;
        // The timer text is moved to (86, -120) here, and FinallyNewRound moves it back to (-900,
        // 0).
        TimerT.GetComponent<RectTransform>().anchoredPosition = new Vector2(86, -120);
        GameField.CheckIfFightOver();
    }

    public void FinallyNewRound()
    {
        ReadyForNext = true; 
        TimerT.GetComponent<RectTransform>().anchoredPosition = new Vector2(-900, 0);
        Extra.anchoredPosition = new Vector2(50, 60);
        CurrentRound++;
        Enemy.PreRound(CurrentRound);
        FieldDat.PlayerPreRound();
        GUI.AllowControls = true;
        // Gold / 10 is integer division, capped at 5. For example, 37 gold gives +3; then in round
        // 5 another 5 is added, for 45 in total.
        Gameplay.Gold += Mathf.Min(Mathf.FloorToInt(Gameplay.Gold / 10), 5);
        if (CurrentRound == 1)
        {
            Gameplay.Gold += 1;
        }

        if (CurrentRound == 2)
        {
            Gameplay.Gold += 2;
        }

        if (CurrentRound == 3)
        {
            Gameplay.Gold += 3;
        }

        if (CurrentRound >= 4)
        {
            Gameplay.Gold += 5;
        }

        // The 100 cap is applied after interest and the round bonus have been added.
        if (Gameplay.Gold >= 100)
        {
            Gameplay.Gold = 100;
        }
        Gameplay.AddExp(1);
        if (!LockBtn.Locked)
        {
            GetComponent<ChessGameplay>().FormPack();
        }
        MainPop.FormVidget();

        bool PlayerAlive = false;
        bool EnemyAlive = false;
        if (Gameplay.Hp > 0)
        {
            PlayerAlive = true;
        }
        else
        {
            GUI.ShowLooser();
        }

        if (Enemy.Hp > 0)
        {
            EnemyAlive = true;
        }
        else
        {
            GUI.ShowWinner();
        }

        // The next round's intro starts only if both sides still have Hp left.
        if (PlayerAlive && EnemyAlive)
        {
            Show.BeginningOfRound();
        }

      
    }

    public void NewRound()
    {
        // ReadyForNext is set to true only in FinallyNewRound, so when the timer and Space both
        // call NewRound in the same round, only one transition is queued.
        if (ReadyForNext)
        {
            ReadyForNext = false;
            // Moving to the current x changes nothing on screen and works only as a two-second
            // delay before FinallyNewRound.
            transform.DOLocalMoveX(transform.localPosition.x, 2).OnComplete(FinallyNewRound);
        }
    }

    public void FirstRound()
    {
        transform.DOLocalMoveX(transform.localPosition.x, 2).OnComplete(FinallyNewRound);
    }
}
