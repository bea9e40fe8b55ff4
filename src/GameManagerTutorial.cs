/*
 * Runs a scripted snake tutorial: a fixed route of turns and a fixed list of food positions are
 * queued, and the snake may only follow that route. Each frame, Update takes the next scripted
 * turn once the previous turn's steps are used up, shows a hand hint, and holds the snake until a
 * swipe produces the expected direction. After that the snake steps on a timer, or sooner on each
 * tap. The EasyTouch handlers write nextDirection, which Update and Move read. Static snake events
 * for eaten food, lost food and death advance the food queue, show an arrow, or open the win or
 * lose panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManagerTutorial : MonoBehaviour
{
    public Camera cam;
    private SnakeHead snakeHead;

    public GameObject WinPanel;
    public GameObject LosePanel;
    public GameObject GamePanel;
    public GameObject PausePanel;

    public Text foodText;
    public Text timeText;

    /// <summary>
    /// Overwritten in Start by the SceneController value before the counter text is first drawn.
    /// </summary>
    public int foodGoal;
    private int foodCollected;

    private GameObject foodObject;
    private GameObject coinGO;

    private StarsWinPanelController starWinPanelController;

    private GameObject arrowGO;
    private ArrowController arrowController;

    private int sliceAmount = 4;
    private Directions currentDirection;
    private Directions nextDirection;
    /// <summary>
    /// Seconds between steps; also replaced by the scene's value in Start.
    /// </summary>
    public float movingTime = 0.5f;
    public float minMovingTime = 0.2f;
    private float lastMoveTime;
    private float nextMoveTime;
    private bool przelozony;
    /// <summary>
    /// Once set, Update does nothing more; set on a win, on death, or when the scripted route runs
    /// out.
    /// </summary>
    private bool gameOver;

    private Queue<Vector2> spawnFoodPositions;
    private Queue<TutorialMove> tutorialMoves;

    /// <summary>
    /// Steps left in the current scripted turn; it starts at 0, so the first Update dequeues the
    /// first turn.
    /// </summary>
    private int movesLeft;

    /// <summary>
    /// True while the snake is held waiting for the expected swipe; it also decides whether a
    /// sideways swipe is stored at all.
    /// </summary>
    private bool waitingForMove = true;
    private Directions waitingDirection = Directions.Null;

    public Animator HandAnimator;

    /// <summary>
    /// Set once a swipe has been classified, so later updates of the same swipe and its SwipeEnd
    /// are ignored; cleared on each new swipe.
    /// </summary>
    private bool gestured;
    /// <summary>
    /// Lets HandleOn_TouchUp tell a tap from the end of a swipe.
    /// </summary>
    private bool swiping;

    private bool started = true;

    /// <summary>
    /// One segment of the route: the direction the player must swipe and how many steps the snake
    /// then takes that way.
    /// </summary>
    public class TutorialMove
    {
        public Directions Direction;
        public int MoveCount;
        public TutorialMove(Directions direction, int moveCount)
        {
            Direction = direction;
            MoveCount = moveCount;
        }
    }

    void On_TouchStart(Gesture gesture)
    {
        swiping = false;
    }

    void On_SwipeStart(Gesture gesture)
    {
        gestured = false;
    }

    void On_Swipe(Gesture gesture)
    {
        swiping = true;
        if (gestured)
        {
            return;
        }
        print("Swipe");
        float angle = gesture.GetSwipeOrDragAngle();
        float direction = 0f;
        // Each heading maps to a diagonal screen angle (Up 45, Left 135, Down -135, Right -45);
        // the hand-hint trigger names use the same diagonals.
        switch (currentDirection)
        {
            case Directions.Up:
                direction = 45f;
                break;
            case Directions.Left:
                direction = 135f;
                break;
            case Directions.Down:
                direction = -135f;
                break;
            case Directions.Right:
                direction = -45f;
                break;
        }
        // A heading outside the four cases, such as Null, leaves the swipe unclassified.
        if (direction == 0f)
        {
            return;
        }
        // A swipe within 40 degrees of the heading's angle keeps the heading; unlike turns, this
        // is stored even while the snake is running.
        if (Mathf.Abs(direction - angle) < 40)
        {
            nextDirection = currentDirection;
            gestured = true;
        }
        else if (currentDirection == Directions.Down || currentDirection == Directions.Up)
        {
            // Example: heading Up and swipe angle -40 is 85 degrees from 45, so it falls in (-135,
            // 45) and means Right.
            if (angle > -135f && angle < 45f)
            {
                // Turns are only stored while waiting, so during a scripted run the swipe is used
                // up but the heading stays as it is.
                if (waitingForMove)
                    nextDirection = Directions.Right;
                gestured = true;
            }
            else
            {
                if (waitingForMove)
                    nextDirection = Directions.Left;
                gestured = true;
            }
        }
        else if (currentDirection == Directions.Right || currentDirection == Directions.Left)
        {
            if (angle > -45f && angle < 135f)
            {
                if (waitingForMove)
                    nextDirection = Directions.Up;
                gestured = true;
            }
            else
            {
                if (waitingForMove)
                    nextDirection = Directions.Down;
                gestured = true;
            }
        }
    }

    void On_SwipeEnd(Gesture gesture)
    {
        // Same classification as On_Swipe, for swipes that On_Swipe did not classify; if it
        // already did, gestured makes this return.
        if (gestured)
        {
            return;
        }
        print("Swipe");
        float angle = gesture.GetSwipeOrDragAngle();
        float direction = 0f;
        switch (currentDirection)
        {
            case Directions.Up:
                direction = 45f;
                break;
            case Directions.Left:
                direction = 135f;
                break;
            case Directions.Down:
                direction = -135f;
                break;
            case Directions.Right:
                direction = -45f;
                break;
        }
        if (direction == 0f)
        {
            return;
        }
        if (Mathf.Abs(direction - angle) < 40)
        {
            nextDirection = currentDirection;
            gestured = true;
        }
        else if (currentDirection == Directions.Down || currentDirection == Directions.Up)
        {
            if (angle > -135f && angle < 45f)
            {
                if (waitingForMove)
                    nextDirection = Directions.Right;
                gestured = true;
            }
            else
            {
                if (waitingForMove)
                    nextDirection = Directions.Left;
                gestured = true;
            }
        }
        else if (currentDirection == Directions.Right || currentDirection == Directions.Left)
        {
            if (angle > -45f && angle < 135f)
            {
                if (waitingForMove)
                    nextDirection = Directions.Up;
                gestured = true;
            }
            else
            {
                if (waitingForMove)
                    nextDirection = Directions.Down;
                gestured = true;
            }
        }
    }


    void OnEnable()
    {
        // Each subscription here has a matching removal in UnsubscribeEvent, which runs on disable
        // and on destroy.
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += HandleOn_TouchUp;
    }

    void HandleOn_TouchUp(Gesture gesture)
    {
        // A tap sets Null; while the snake is running, Update treats Null as step now and Move
        // restores the heading, so each tap brings the next step forward.
        if (!swiping)
        {
            print("Touch Up");
            nextDirection = Directions.Null;
        }
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= HandleOn_TouchUp;
    }


    void InitializeTutorial()
    {
        // Grid positions where x maps to world x and y to world z; one is used each time food is
        // eaten.
        spawnFoodPositions = new Queue<Vector2>();
        tutorialMoves = new Queue<TutorialMove>();
        spawnFoodPositions.Enqueue(new Vector2(-26, 16));
        spawnFoodPositions.Enqueue(new Vector2(-20, 26));
        spawnFoodPositions.Enqueue(new Vector2(-38, 30));
        spawnFoodPositions.Enqueue(new Vector2(-32, 18));
        spawnFoodPositions.Enqueue(new Vector2(-38, 14));
        spawnFoodPositions.Enqueue(new Vector2(-22, 16));

        // The route in order; its step counts add up to 67 snake steps.
        tutorialMoves.Enqueue(new TutorialMove(Directions.Right, 8));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Up, 8));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Right, 5));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Up, 2));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Left, 13));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Down, 6));

        tutorialMoves.Enqueue(new TutorialMove(Directions.Right, 5));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Down, 1));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Left, 3));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Down, 1));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Left, 1));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Up, 2));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Right, 9));
        tutorialMoves.Enqueue(new TutorialMove(Directions.Down, 3));

        SpawnNextFoodTutorial();
    }

    public void SpawnNextFoodTutorial()
    {
        // Once all six positions are used, nothing more spawns.
        if (spawnFoodPositions.Count > 0)
        {
            Vector2 position = spawnFoodPositions.Dequeue();
            SpawnFood(position);
        }
    }

    public void ReloadLevel()
    {
        // Pause sets timeScale to 0, so it is reset before leaving, otherwise the loaded scene
        // would stay frozen.
        Time.timeScale = 1;
        MainController.LoadScene("10 Tutorial");
    }

    void Awake()
    {
        // Done in Awake so Start can read the head's heading; this needs an object tagged
        // PlayerHead.
        snakeHead = GameObject.FindGameObjectWithTag("PlayerHead").GetComponent<SnakeHead>();
    }

    void Start()
    {
        AudioManager.instance.PlayGameLoop();
        // Must load before InitializeTutorial, which spawns the first food from this prefab;
        // InitializeSceneValues must run before the counter text uses foodGoal.
        foodObject = Resources.Load("Characters/" + MainController.CurrentCharacterID + "/Tail") as GameObject;
        InitializeSceneValues();
        InitializeTutorial();

        SnakeHead.OnGameOver += GameOver;
        SnakeHead.OnFoodChange += FoodChange;
        SnakeBit.OnLostFood += LostFood;
        nextMoveTime = Time.time + movingTime;
        lastMoveTime = Time.time;
        foodText.text = foodCollected + "/" + foodGoal;

        currentDirection = snakeHead.currentDirection;
        nextDirection = currentDirection;

        // Created once and hidden; LostFood moves and reuses it.
        arrowGO = Resources.Load("Arrow Prefab") as GameObject;
        arrowGO = Instantiate(arrowGO);
        arrowController = arrowGO.GetComponent<ArrowController>();
        arrowGO.SetActive(false);
    }

    private void LostFood(int x, int y)
    {
        arrowGO.SetActive(true);
        arrowGO.transform.position = new Vector3(x, 0f, y);
        arrowController.ArrowMove();
        // A second loss within 2 s cancels the first hide, so the arrow hides 2 s after the later
        // call.
        CancelInvoke("DeactivateArrow");
        // A second loss within 2 s cancels the pending hide, so the arrow hides 2 s after the
        // later loss.
        Invoke("DeactivateArrow", 2f);
    }

    public void DeactivateArrow()
    {
        arrowGO.SetActive(false);
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
        // The snake events are static and would otherwise keep calling this destroyed component.
        SnakeHead.OnGameOver -= GameOver;
        SnakeHead.OnFoodChange -= FoodChange;
        SnakeBit.OnLostFood -= LostFood;
    }

    void InitializeSceneValues()
    {
        SceneController sceneController = FindObjectOfType<SceneController>();
        // Needs a SceneController in the scene.
        foodGoal = sceneController.foodGoal;
        movingTime = sceneController.movingTime;
    }

    void SpawnFood(Vector2 position)
    {
        GameObject food = Instantiate(foodObject);
        food.transform.position = new Vector3(position.x, 0f, position.y);
        // The character's tail prefab is made into food through its tag, a LookAtHero component,
        // and its grid coordinates.
        food.tag = "Food";
        food.AddComponent<LookAtHero>();
        SnakeBit bit = food.GetComponent<SnakeBit>();
        bit.x = (int)position.x;
        bit.y = (int)position.y;
        bit.GetComponent<Animator>().SetTrigger("Food Jumping Trigger");
    }

    void FoodChange(int foodCount)
    {
        // Counts events itself and ignores foodCount.
        foodCollected++;
        foodText.text = foodCollected + "/" + foodGoal;
        // Example: with foodGoal 6, the sixth event wins; with a goal above 6, the queue runs
        // empty first.
        if (foodCollected >= foodGoal)
        {
            gameOver = true;
            // The tutorial always awards three stars.
            int stars = 3;
            int time = CalculateTime();

            GamePanel.GetComponent<GEAnim>().MoveOut(eGUIMove.SelfAndChildren);
            WinPanel.SetActive(true);
            starWinPanelController = FindObjectOfType<StarsWinPanelController>();
            starWinPanelController.ShowStart(stars);
            WinPanel.GetComponent<GEAnim>().MoveIn(eGUIMove.SelfAndChildren);
            timeText.text = time + " s";
            // Persists that the tutorial was completed.
            Soomla.KeyValueStorage.SetValue("tutorial_done", "done");
            Gift.SheduleGift(0.04);
        }
        else
        {
            SpawnNextFoodTutorial();
        }
    }

    public void GameOver()
    {
        StartCoroutine(GameOver(0.5f));
    }

    IEnumerator GameOver(float seconds)
    {
        // Set before the wait so the snake stops at once; WaitForSeconds uses scaled time, so
        // pausing delays the panel.
        gameOver = true;
        yield return new WaitForSeconds(seconds);

        GamePanel.GetComponent<GEAnim>().MoveOut(eGUIMove.SelfAndChildren);
        LosePanel.SetActive(true);
        LosePanel.GetComponent<GEAnim>().MoveIn(eGUIMove.SelfAndChildren);
    }

    void Update()
    {

        if (!gameOver)
        {
            if (movesLeft <= 0)
            {
                TutorialGetNextMove();
            }
            else if (movesLeft == 11)
            {
                TapTapTap();
            }

            if (waitingForMove)
            {
                // Any other input is discarded, so a wrong swipe cannot be carried forward.
                if (nextDirection == waitingDirection)
                    TutorialCorrectMove();
                else
                    nextDirection = Directions.Null;
            }
            else
            {
                // After a correct swipe, nextMoveTime has usually passed already, so the first
                // step of a turn happens at once.
                if (Time.time > nextMoveTime || nextDirection == Directions.Null)
                {
                    // When this reaches 0, the next frame dequeues the next turn and holds the
                    // snake again.
                    movesLeft--;
                    Move();
                }
            }
        }
    }

    void TutorialCorrectMove()
    {
        waitingForMove = false;
        HandAnimator.SetTrigger("Idle Trigger");
    }

    void TutorialGetNextMove()
    {
        waitingForMove = true;
        if (tutorialMoves.Count > 0)
        {
            TutorialMove move = tutorialMoves.Dequeue();
            waitingDirection = move.Direction;
            movesLeft = move.MoveCount;
            if (started)
            {
                // Resets the hand to idle first so the new directional hint trigger starts from a
                // known state.
                HandAnimator.SetTrigger("Idle Trigger");
                switch (waitingDirection)
                {
                    case Directions.Down:
                        HandAnimator.SetTrigger("Hand DownLeft Trigger");
                        break;
                    case Directions.Up:
                        HandAnimator.SetTrigger("Hand UpRight Trigger");
                        break;
                    case Directions.Right:
                        HandAnimator.SetTrigger("Hand DownRight Trigger");
                        break;
                    case Directions.Left:
                        HandAnimator.SetTrigger("Hand UpLeft Trigger");
                        break;
                }
            }
            started = true;
        }
        else
        {
            // When the route is used up, the snake simply stops; no panel is shown here.
            HandAnimator.SetTrigger("Idle Trigger");
            gameOver = true;
        }
    }

    void TapTapTap()
    {
        HandAnimator.SetTrigger("Idle Trigger");
        HandAnimator.SetTrigger("TapTap Trigger");
    }

    void Move()
    {
        // A Null direction (from a tap or a discarded swipe) means continue straight.
        if (nextDirection == Directions.Null)
        {
            nextDirection = currentDirection;
        }

        Directions direction = nextDirection == Directions.Null ? currentDirection : nextDirection;
        currentDirection = direction;

        lastMoveTime = Time.time;
        // Each step pushes the next timed step movingTime seconds forward.
        nextMoveTime = lastMoveTime + movingTime;
        snakeHead.Move(direction);
    }

    public Directions Reverse(Directions direction)
    {
        switch (direction)
        {
            case Directions.Left:
                return Directions.Right;
            case Directions.Right:
                return Directions.Left;
            case Directions.Up:
                return Directions.Down;
            // Down and any other value, including Null, give Up.
            default:
                return Directions.Up;
        }
    }

    public void LoadStart()
    {
        Time.timeScale = 1;
        MainController.SwitchScene("02 Main Menu");
    }

    public void LoadCharacterSelect()
    {
        Time.timeScale = 1;
        MainController.SwitchScene("04 Character Select");
    }

    public void Pause()
    {
        PausePanel.SetActive(true);
        // Freezing Time.time stops timed steps until UnPause.
        Time.timeScale = 0f;
    }

    public void UnPause()
    {
        PausePanel.SetActive(false);
        Time.timeScale = 1f;
    }

    private int CalculateTime()
    {
        // Whole seconds since the scene loaded, truncated: 42.9 gives 42.
        return (int)Time.timeSinceLevelLoad;
    }

    public void LoadFirstLevel()
    {
        // Sets the static level fields and then loads the scene named by the level ID.
        MainController.currentLevel = 1;
        MainController.currentLevelID = "world1_0";
        MainController.currentWorldID = "world1_";
        MainController.LoadScene(MainController.currentLevelID);
    }
}
