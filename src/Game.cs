/*
 * Runs the main play loop of a four-goalkeeper game: each frame, Update checks for lost lives,
 * raises the pace at score thresholds, shuffles the goalkeepers by the scripted tutorial or at
 * random, and cycles a bonus arrow on and off. Goalkeepers are identified by numeric tags "0" to
 * "3", which name the slot each one stands in. Every swap routine reads positions, rotations and
 * tags first, then starts one move coroutine per keeper. Each finished move increments
 * readyToSwitch, and a new shuffle begins only when that count equals targetSwitch, the number of
 * moves the last shuffle started. Both game-over paths save the high score and restore the menu
 * buttons.
 */
using System.Collections;
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Number of move coroutines that have finished since the last shuffle started. It starts at 2,
    /// equal to targetSwitch, so the first Update that allows switching starts a shuffle at once.
    /// </summary>
    [SerializeField]
    private int readyToSwitch = 2;

    /// <summary>
    /// Number of moves the current shuffle started: 2 for a single pair swap, 4 for two pair swaps
    /// or a four-way rotation.
    /// </summary>
    [SerializeField]
    private int targetSwitch = 2;

    /// <summary>
    /// Random pick used at two levels: first the shuffle kind (0 to 2), then the variant within it.
    /// The tutorial sets it to the step being taught, or to 4 for no swap.
    /// </summary>
    [SerializeField]
    private int switcher = 1;

    /// <summary>
    /// The goalkeepers. returnObjectWithTag scans indices 0 to 3, so this array must hold at least
    /// four entries, and their tags must be "0" to "3".
    /// </summary>
    public GameObject[] keeper;
    /// <summary>
    /// Seconds a goalkeeper is given for one trip. move divides the trip length by it, so it must
    /// not be zero. gameSpeed lowers it by 0.05 per score threshold while it is above 0.8.
    /// </summary>
    public float moveTime;
    private float swapTime;
    /// <summary>
    /// Shared by every running move coroutine; each one overwrites these values when it starts.
    /// </summary>
    private float speed;
    private Vector3 v_diff;
    private float atan2;

    /// <summary>
    /// Counts how many speed-ups have been applied. One more than it is the factor for the next
    /// score threshold in gameSpeed.
    /// </summary>
    private int tableCounter;

    /// <summary>
    /// Score threshold for the next speed-up. It is replaced by fiveTable * (tableCounter + 1) after
    /// each step.
    /// </summary>
    private int fiveTable = 5;

    /// <summary>
    /// Set when the score reaches fiveTable. gameSpeed applies one step and clears it in the same
    /// call.
    /// </summary>
    private bool isTableUpdated;

    public GameObject menuObj;

    public GameObject scoreObject;

    public GameObject buttonToShow;

    /// <summary>
    /// Four bonus arrows, indexed by showArrow's random 0 to 3. Indices 0 and 2 wobble vertically
    /// and 1 and 3 horizontally, and each arrow needs a child named plusFive.
    /// </summary>
    public GameObject[] arrows;

    /// <summary>
    /// Seconds left before the next arrow appears; rerolled between 2 and 5 each time the arrows
    /// are hidden.
    /// </summary>
    private float displayArrowTimer;

    /// <summary>
    /// True while an arrow is on screen. It moves showArrow from its show countdown to its hide
    /// countdown.
    /// </summary>
    private bool hideArrowBool;

    /// <summary>
    /// Seconds an arrow stays up; rerolled between 2 and 4 when one appears. The inspector value is
    /// only counted down before the first arrow.
    /// </summary>
    [SerializeField]
    private float hideArrowTimer = 2f;

    /// <summary>tutorial</summary>
    public bool goodLuckShown;

    /// <summary>
    /// Tutorial step flags, set outside this class. tutorial shows a step's hint only when exactly
    /// one flag is true, and ends the tutorial when all four are false.
    /// </summary>
    public bool shootedUp;
    public bool shootedRight;
    public bool shootedDown;
    public bool shootedLeft;

    /// <summary>
    /// Begins the tutorial at its first step by marking the up shot. With no tutorial object, it
    /// goes straight to play: it marks the good-luck flag on the Game object's Game component and
    /// on this one, starts the round timer from Controls.gameTimer, enables pause, starts the
    /// whistle and chanting sounds, and tells Controls the good-luck message is gone.
    /// </summary>
    private void Start()
    {
        displayArrowTimer = Random.Range(2f, 5f);

        shootedUp = true;

        if (GameObject.Find("tutorial") == null)
        {
            GameObject.Find("Game").GetComponent<Game>().goodLuckShown = true;
            GameObject.Find("progress").GetComponent<CircularProgress>().StartCircularProgress(Controls.gameTimer);
            goodLuckShown = true;
            GameObject.Find("pause").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("pause").GetComponent<BoxCollider2D>().enabled = true;

            GameObject.Find("soundManager").SendMessage("aWhistlePlay");
            GameObject.Find("soundManager").SendMessage("aChantingPlay2");
            GameObject.Find("Game").GetComponent<Controls>().goodLuckIsRemoved = true;
        }
    }

    /// <summary>
    /// Alternates two phases each frame. While no arrow is up and play has begun, it counts down
    /// displayArrowTimer; at zero it shows one random arrow at full opacity, starts its wobble and
    /// sets a 2 to 4 second hide timer. Otherwise it counts down hideArrowTimer; at zero it hides
    /// every arrow and rerolls the show delay. Before the good-luck flag is set, this second branch
    /// also runs, so once its timer is negative, every frame keeps all arrows hidden.
    /// </summary>
    private void showArrow()
    {
        if (!hideArrowBool && GameObject.Find("Game").GetComponent<Game>().goodLuckShown)
        {
            displayArrowTimer -= Time.deltaTime;

            if (displayArrowTimer < 0)
            {
                // Integer Random.Range excludes the upper bound, so index is 0 to 3.
                int index = Random.Range(0, 4);
                arrows[index].SetActive(true);
                // The arrow and its plusFive child are set to opaque white, whatever colour they
                // were left with.
                arrows[index].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                BallCollision.getChildGameObject(arrows[index], "plusFive").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);

                if (index == 0 || index == 2)
                {
                    StartCoroutine(moveArrowVertical(arrows[index]));
                }

                if (index == 1 || index == 3)
                {
                    StartCoroutine(moveArrowHorizontal(arrows[index]));
                }

                hideArrowBool = true;
                hideArrowTimer = Random.Range(2f, 4f);
            }
        }
        else
        {
            hideArrowTimer -= Time.deltaTime;

            if (hideArrowTimer < 0)
            {
                hideArrowBool = false;

                for (int i = 0; i < arrows.Length; i++)
                {
                    arrows[i].SetActive(false);
                }

                displayArrowTimer = Random.Range(2f, 5f);
            }
        }
    }

    /// <summary>
    /// Wobbles an arrow left and right in 50 steps 0.1 seconds apart, about 5 seconds in all,
    /// alternating +0.1 and -0.1 on x. Each target is taken from the position before the wait. With
    /// 25 steps each way, the arrow ends where it began if nothing else moves it.
    /// </summary>
    private IEnumerator moveArrowHorizontal(GameObject arrow)
    {
        Vector3 finalPos = new Vector3(arrow.transform.position.x + 0.1f, arrow.transform.position.y, arrow.transform.position.z);

        for (int i = 0; i < 50; i++)
        {
            if (i % 2 == 0)
            {
                finalPos = new Vector3(arrow.transform.position.x + 0.1f, arrow.transform.position.y, arrow.transform.position.z);
                yield return new WaitForSeconds(0.1f);
                arrow.transform.position = finalPos;
            }
            else
            {
                finalPos = new Vector3(arrow.transform.position.x - 0.1f, arrow.transform.position.y, arrow.transform.position.z);
                yield return new WaitForSeconds(0.1f);
                arrow.transform.position = finalPos;
            }
        }
    }

    /// <summary>
    /// Same wobble as moveArrowHorizontal but on y: even steps go up 0.1 and odd steps go down 0.1.
    /// </summary>
    private IEnumerator moveArrowVertical(GameObject arrow)
    {
        Vector3 finalPos = new Vector3(arrow.transform.position.x + 0.1f, arrow.transform.position.y, arrow.transform.position.z);

        for (int i = 0; i < 50; i++)
        {
            if (i % 2 == 0)
            {
                finalPos = new Vector3(arrow.transform.position.x, arrow.transform.position.y + 0.1f, arrow.transform.position.z);
                yield return new WaitForSeconds(0.1f);
                arrow.transform.position = finalPos;
            }
            else
            {
                finalPos = new Vector3(arrow.transform.position.x, arrow.transform.position.y - 0.1f, arrow.transform.position.z);
                yield return new WaitForSeconds(0.1f);
                arrow.transform.position = finalPos;
            }
        }
    }

    /// <summary>
    /// Walks one goalkeeper to finalPos and then gives it the slot it arrived in. It plays the run
    /// animation, faces the travel direction and steps by speed * Time.deltaTime each frame.
    /// Vector3.MoveTowards never overshoots, so the loop ends on the exact target. On arrival the
    /// keeper takes the slot's rotation and tag, and readyToSwitch is incremented, which is how
    /// switchLogic learns that a shuffle is complete.
    /// </summary>
    private IEnumerator move(GameObject keeper, Vector3 finalPos, Quaternion finalRotation, int finalTag)
    {
        keeper.GetComponent<Animator>().SetBool("run", true);
        Transform k1 = keeper.transform;

        // Speed is distance over moveTime. For example, a 3-unit trip with moveTime 1.5 moves at 2
        // units per second.
        speed = Vector3.Distance(k1.position, finalPos) / moveTime;
        v_diff = (finalPos - k1.position);
        // Atan2 of the offset gives the heading in radians. Converted to degrees, it becomes a z
        // rotation, so a move straight up, offset (0, 1), gives 90 degrees.
        atan2 = Mathf.Atan2(v_diff.y, v_diff.x);

        k1.rotation = Quaternion.Euler(0f, 0f, atan2 * Mathf.Rad2Deg);

        while (k1.position != finalPos)
        {
            k1.position = Vector3.MoveTowards(k1.position, finalPos, speed * Time.deltaTime);
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }

        k1.position = finalPos;
        k1.rotation = finalRotation;
        // Concatenating with an empty string turns the slot number into tag text, such as "2",
        // which int.Parse and returnObjectWithTag read back.
        keeper.tag = string.Empty + finalTag;
        keeper.GetComponent<Animator>().SetBool("run", false);
        readyToSwitch++;
    }

    /// <summary>
    /// Swaps the slots of two goalkeepers. Positions, rotations and tags are all read before either
    /// move starts, because StartCoroutine runs move up to its first yield at once, and that
    /// already changes the first keeper's rotation and position.
    /// </summary>
    private void switchGoalkeeperPair(GameObject keeper1, GameObject keeper2)
    {
        Vector3 temp1 = keeper2.transform.position;
        Vector3 temp2 = keeper1.transform.position;

        Quaternion tempRotation1 = keeper2.transform.rotation;
        Quaternion tempRotation2 = keeper1.transform.rotation;

        // int.Parse throws if a tag is not a number, so every keeper must carry a numeric tag.
        int tempInt1 = int.Parse(keeper2.tag);
        int tempInt2 = int.Parse(keeper1.tag);

        StartCoroutine(move(keeper1, temp1, tempRotation1, tempInt1));
        StartCoroutine(move(keeper2, temp2, tempRotation2, tempInt2));
    }

    /// <summary>
    /// Rotates four goalkeepers by one slot: keeper1 takes keeper2's place, keeper2 takes
    /// keeper3's, keeper3 takes keeper4's and keeper4 takes keeper1's. As in the pair swap, all
    /// targets are read before any move starts.
    /// </summary>
    private void switchGoalkeeperPairClockwise(GameObject keeper1, GameObject keeper2, GameObject keeper3, GameObject keeper4)
    {
        Vector3 temp1 = keeper2.transform.position;
        Vector3 temp2 = keeper3.transform.position;
        Vector3 temp3 = keeper4.transform.position;
        Vector3 temp4 = keeper1.transform.position;

        Quaternion tempRotation1 = keeper2.transform.rotation;
        Quaternion tempRotation2 = keeper3.transform.rotation;
        Quaternion tempRotation3 = keeper4.transform.rotation;
        Quaternion tempRotation4 = keeper1.transform.rotation;

        int tempInt1 = int.Parse(keeper2.tag);
        int tempInt2 = int.Parse(keeper3.tag);
        int tempInt3 = int.Parse(keeper4.tag);
        int tempInt4 = int.Parse(keeper1.tag);

        StartCoroutine(move(keeper1, temp1, tempRotation1, tempInt1));
        StartCoroutine(move(keeper2, temp2, tempRotation2, tempInt2));
        StartCoroutine(move(keeper3, temp3, tempRotation3, tempInt3));
        StartCoroutine(move(keeper4, temp4, tempRotation4, tempInt4));
    }

    /// <summary>
    /// Rotates the other way: keeper1 takes keeper4's place, keeper2 takes keeper1's, keeper3 takes
    /// keeper2's and keeper4 takes keeper3's.
    /// </summary>
    private void switchGoalkeeperPairAntiClockwise(GameObject keeper1, GameObject keeper2, GameObject keeper3, GameObject keeper4)
    {
        Vector3 temp1 = keeper4.transform.position;
        Vector3 temp2 = keeper1.transform.position;
        Vector3 temp3 = keeper2.transform.position;
        Vector3 temp4 = keeper3.transform.position;

        Quaternion tempRotation1 = keeper4.transform.rotation;
        Quaternion tempRotation2 = keeper1.transform.rotation;
        Quaternion tempRotation3 = keeper2.transform.rotation;
        Quaternion tempRotation4 = keeper3.transform.rotation;

        int tempInt1 = int.Parse(keeper4.tag);
        int tempInt2 = int.Parse(keeper1.tag);
        int tempInt3 = int.Parse(keeper2.tag);
        int tempInt4 = int.Parse(keeper3.tag);

        StartCoroutine(move(keeper1, temp1, tempRotation1, tempInt1));
        StartCoroutine(move(keeper2, temp2, tempRotation2, tempInt2));
        StartCoroutine(move(keeper3, temp3, tempRotation3, tempInt3));
        StartCoroutine(move(keeper4, temp4, tempRotation4, tempInt4));
    }

    /// <summary>
    /// Finds the keeper standing in a slot by comparing its tag with the slot number as text. Only
    /// the first four entries are checked; if none matches, it logs a message and returns null.
    /// </summary>
    private GameObject returnObjectWithTag(int tag)
    {
        for (int i = 0; i < 4; i++)
        {
            if (keeper[i].tag == string.Empty + tag)
            {
                return keeper[i];
            }
        }

        Debug.Log("unexpectedlly Reached here");
        return null;
    }

    /// <summary>
    /// Once per threshold, moveTime drops by 0.05 while above 0.8 and the shared game timer drops
    /// by 1 while above 4. Thresholds follow fiveTable * (tableCounter + 1) from 5: the factor goes
    /// 2, 3, 4, giving 5, 10, 30, 120.
    /// </summary>
    private void gameSpeed()
    {
        // A step is armed only while moveTime differs from 0.8. If the score jumps past several
        // thresholds, one step is applied per frame until fiveTable rises above the score.
        if (ScoreSystem.score >= fiveTable && !isTableUpdated && moveTime != 0.8f)
        {
            isTableUpdated = true;
        }

        if (isTableUpdated)
        {
            if (moveTime > 0.8f)
            {
                moveTime -= 0.05f;
            }

            if (Controls.gameTimer > 4f)
            {
                // Controls.gameTimer is a static shared with Controls, and Start uses it for the
                // round timer. It stops falling at the first value not above 4; for example, 6
                // becomes 5, then 4.
                Controls.gameTimer--;
            }

            tableCounter++;
            fiveTable = fiveTable * (tableCounter + 1);
            isTableUpdated = false;
        }
    }

    /// <summary>
    /// Runs every frame but acts only when lives reach zero. It saves the score as HighScore only
    /// if it beats the stored value, and refills lives to 3 so the next frame does not repeat the
    /// teardown. It then destroys every tracked ball plus the level and ball objects, switches to
    /// menu music, hides play and pause, shows sound, tells the manager to enter its game-over
    /// state, and on Android shows rate and leaderboard. Finally it stops and hides the MK0 to MK3
    /// and MN0 to MN4 animations.
    /// </summary>
    private void gameOver()
    {
        if (ScoreSystem.lifeCounter == 0)
        {
            if (ScoreSystem.score > PlayerPrefs.GetInt("HighScore", 0))
            {
                PlayerPrefs.SetInt("HighScore", ScoreSystem.score);
            }

            ScoreSystem.lifeCounter = 3;

            foreach (GameObject element in GameObject.Find("Game").GetComponent<Controls>().ballList)
            {
                Destroy(element);
            }

            // The list is cleared after the foreach, because changing a List while enumerating it
            // throws.
            GameObject.Find("Game").GetComponent<Controls>().ballList.Clear();
            Destroy(GameObject.Find("level"));
            Destroy(GameObject.Find("ball"));

            GameObject.Find("soundManager").SendMessage("aManinMenuPlay");
            GameObject.Find("soundManager").SendMessage("audioChantingStop");

            // Retagged startButton but left hidden here, whereas circularProgressgameOver also
            // shows it.
            GameObject.Find("play").tag = "startButton";
            GameObject.Find("play").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("play").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find("pause").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("pause").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find("sound").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("sound").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find("manager").GetComponent<Manager>().SendMessage("gameOverState");

            if (Application.platform == RuntimePlatform.Android)
            {
                GameObject.Find("rate").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("rate").GetComponent<BoxCollider2D>().enabled = true;
                GameObject.Find("leaderBoard").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("leaderBoard").GetComponent<BoxCollider2D>().enabled = true;
            }

            for (int i = 0; i < 4; i++)
            {
                GameObject.Find("MK" + i).GetComponent<MotivationalAnimation>().StopAnim();
                GameObject.Find("MK" + i).GetComponent<SpriteRenderer>().enabled = false;
            }

            for (int i = 0; i < 5; i++)
            {
                GameObject.Find("MN" + i).GetComponent<MotivationalAnimation>().StopAnim();
                GameObject.Find("MN" + i).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Public end-of-round teardown that does not depend on lives. It plays the fail sound, saves a
    /// new high score, destroys balls and the level, enters the manager's game-over state and
    /// restores the menu buttons, this time showing play. It leaves ScoreSystem.lifeCounter
    /// unchanged and destroys the ball object last.
    /// </summary>
    public void circularProgressgameOver()
    {
        GameObject.Find("soundManager").SendMessage("afailPlay");
        if (ScoreSystem.score > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", ScoreSystem.score);
        }

        foreach (GameObject element in GameObject.Find("Game").GetComponent<Controls>().ballList)
        {
            Destroy(element);
        }

        GameObject.Find("Game").GetComponent<Controls>().ballList.Clear();
        Destroy(GameObject.Find("level"));
        GameObject.Find("manager").GetComponent<Manager>().SendMessage("gameOverState");

        GameObject.Find("play").tag = "startButton";
        GameObject.Find("play").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("play").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("pause").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("pause").GetComponent<BoxCollider2D>().enabled = false;
        GameObject.Find("sound").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("sound").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("soundManager").SendMessage("aManinMenuPlay");
        GameObject.Find("soundManager").SendMessage("audioChantingStop");
        if (Application.platform == RuntimePlatform.Android)
        {
            GameObject.Find("rate").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("rate").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find("leaderBoard").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("leaderBoard").GetComponent<BoxCollider2D>().enabled = true;
        }
        Destroy(GameObject.Find("ball"));
    }

    /// <summary>
    /// Starts a random shuffle once every move of the previous one has finished. One of three kinds
    /// is picked with equal chance: one swap of the slot pairs 0-1, 2-3, 1-2 or 0-3; two swaps at
    /// once (0-1 with 2-3, or 0-3 with 2-1); or a rotation of all four slots either way.
    /// targetSwitch is set to the number of moves started, 2 or 4, and readyToSwitch restarts at 0
    /// to count them.
    /// </summary>
    private void switchLogic()
    {
        if (readyToSwitch == targetSwitch)
        {
            readyToSwitch = 0;
            switcher = Random.Range(0, 3);

            if (switcher == 0)
            {
                targetSwitch = 2;
                switcher = Random.Range(0, 4);

                // Keepers are looked up by slot tag each time, because earlier shuffles move them
                // between slots.
                GameObject temp1 = returnObjectWithTag(0);
                GameObject temp2 = returnObjectWithTag(1);
                GameObject temp3 = returnObjectWithTag(2);
                GameObject temp4 = returnObjectWithTag(3);

                if (switcher == 0)
                {
                    switchGoalkeeperPair(temp1, temp2);
                }
                else if (switcher == 1)
                {
                    switchGoalkeeperPair(temp3, temp4);
                }
                else if (switcher == 2)
                {
                    switchGoalkeeperPair(temp2, temp3);
                }
                else if (switcher == 3)
                {
                    switchGoalkeeperPair(temp1, temp4);
                }
            }
            else if (switcher == 1)
            {
                targetSwitch = 4;
                switcher = Random.Range(0, 2);

                GameObject temp1 = returnObjectWithTag(0);
                GameObject temp2 = returnObjectWithTag(1);
                GameObject temp3 = returnObjectWithTag(2);
                GameObject temp4 = returnObjectWithTag(3);

                if (switcher == 0)
                {
                    switchGoalkeeperPair(temp1, temp2);
                    switchGoalkeeperPair(temp3, temp4);
                }
                else if (switcher == 1)
                {
                    switchGoalkeeperPair(temp1, temp4);
                    switchGoalkeeperPair(temp3, temp2);
                }
            }
            else if (switcher == 2)
            {
                targetSwitch = 4;
                switcher = Random.Range(0, 2);

                GameObject temp1 = returnObjectWithTag(0);
                GameObject temp2 = returnObjectWithTag(1);
                GameObject temp3 = returnObjectWithTag(2);
                GameObject temp4 = returnObjectWithTag(3);

                if (switcher == 0)
                {
                    switchGoalkeeperPairClockwise(temp1, temp2, temp3, temp4);
                }
                else if (switcher == 1)
                {
                    switchGoalkeeperPairAntiClockwise(temp1, temp2, temp3, temp4);
                }
            }
        }
    }

    /// <summary>
    /// Scripted replacement for switchLogic while the tutorial runs. switcher is forced to 0, so
    /// the outer test always passes, and every step is a single pair swap (targetSwitch 2). The
    /// flag that alone is true picks the step: up swaps slots 0-1, right 1-2, down 2-3 and left
    /// 0-3. The first time a step is reached, its hint fades in while the other hints are hidden.
    /// When more than one flag is true, switcher stays 0 and slots 0-1 swap.
    /// </summary>
    private void tutorial()
    {
        if (readyToSwitch == targetSwitch)
        {
            readyToSwitch = 0;
            switcher = 0;

            if (switcher == 0)
            {
                targetSwitch = 2;

                if (shootedUp && !shootedLeft && !shootedDown && !shootedRight)
                {
                    switcher = 0;

                    // Checking whether the hint is already enabled makes the fade and text changes
                    // run once per step, not on every shuffle.
                    if (!GameObject.Find("tutorialTop").GetComponent<SpriteRenderer>().enabled)
                    {
                        GameObject.Find("tutorialTop").GetComponent<SpriteRenderer>().enabled = true;
                        StartCoroutine(fadeIN(GameObject.Find("tutorialTop")));

                        GameObject.Find("tutorialRight").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialDown").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialLeft").GetComponent<SpriteRenderer>().enabled = false;

                        // TextMessage1 is enabled only on Android, while the arrow-key texts and
                        // press-me hints are shown only on other platforms.
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            GameObject.Find("TextMessage1").GetComponent<SpriteRenderer>().enabled = true;
                        }

                        GameObject.Find("TextMessage2").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage3").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage4").GetComponent<SpriteRenderer>().enabled = false;

                        if (Application.platform != RuntimePlatform.Android)
                        {
                            GameObject.Find("TextMessageUpArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("TextMessageRightArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageDownArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageLeftArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeUpArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("pressMeRightArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeDownArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeLeftArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                if (!shootedUp && !shootedLeft && !shootedDown && shootedRight)
                {
                    switcher = 1;

                    if (!GameObject.Find("tutorialRight").GetComponent<SpriteRenderer>().enabled)
                    {
                        GameObject.Find("tutorialTop").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialRight").GetComponent<SpriteRenderer>().enabled = true;
                        StartCoroutine(fadeIN(GameObject.Find("tutorialRight")));

                        GameObject.Find("tutorialDown").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialLeft").GetComponent<SpriteRenderer>().enabled = false;

                        GameObject.Find("TextMessage1").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage2").GetComponent<SpriteRenderer>().enabled = true;
                        GameObject.Find("TextMessage3").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage4").GetComponent<SpriteRenderer>().enabled = false;

                        if (Application.platform != RuntimePlatform.Android)
                        {
                            GameObject.Find("TextMessageUpArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageRightArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("TextMessageDownArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageLeftArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeUpArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeRightArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("pressMeDownArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeLeftArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                if (!shootedUp && !shootedLeft && shootedDown && !shootedRight)
                {
                    switcher = 2;

                    if (!GameObject.Find("tutorialDown").GetComponent<SpriteRenderer>().enabled)
                    {
                        GameObject.Find("tutorialTop").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialRight").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialDown").GetComponent<SpriteRenderer>().enabled = true;
                        StartCoroutine(fadeIN(GameObject.Find("tutorialDown")));

                        GameObject.Find("tutorialLeft").GetComponent<SpriteRenderer>().enabled = false;

                        GameObject.Find("TextMessage1").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage2").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage3").GetComponent<SpriteRenderer>().enabled = true;
                        GameObject.Find("TextMessage4").GetComponent<SpriteRenderer>().enabled = false;

                        if (Application.platform != RuntimePlatform.Android)
                        {
                            GameObject.Find("TextMessageUpArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageRightArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageDownArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("TextMessageLeftArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeUpArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeRightArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeDownArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("pressMeLeftArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
                if (!shootedUp && shootedLeft && !shootedDown && !shootedRight)
                {
                    switcher = 3;

                    if (!GameObject.Find("tutorialLeft").GetComponent<SpriteRenderer>().enabled)
                    {
                        GameObject.Find("tutorialTop").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialRight").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialDown").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("tutorialLeft").GetComponent<SpriteRenderer>().enabled = true;
                        StartCoroutine(fadeIN(GameObject.Find("tutorialLeft")));

                        GameObject.Find("TextMessage1").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage2").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage3").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("TextMessage4").GetComponent<SpriteRenderer>().enabled = true;

                        if (Application.platform != RuntimePlatform.Android)
                        {
                            GameObject.Find("TextMessageUpArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageRightArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageDownArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("TextMessageLeftArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                            GameObject.Find("pressMeUpArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeRightArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeDownArrowkey").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("pressMeLeftArrowkey").GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                }
                // All flags false ends the tutorial: the tutorial root is destroyed, goodluck is
                // shown, and switcher 4 starts no swap. With no move running, readyToSwitch stays
                // 0, so switchLogic, which Update calls from then on, waits until resetSwitch sets
                // it back to 2.
                if (!shootedUp && !shootedLeft && !shootedDown && !shootedRight && !goodLuckShown)
                {
                    goodLuckShown = true;
                    Destroy(GameObject.Find("tutorial"));
                    GameObject.Find("goodluck").GetComponent<SpriteRenderer>().enabled = true;
                    switcher = 4;
                }

                GameObject temp1 = returnObjectWithTag(0);
                GameObject temp2 = returnObjectWithTag(1);
                GameObject temp3 = returnObjectWithTag(2);
                GameObject temp4 = returnObjectWithTag(3);

                if (switcher == 0)
                {
                    switchGoalkeeperPair(temp1, temp2);
                }
                else if (switcher == 1)
                {
                    switchGoalkeeperPair(temp2, temp3);
                }
                else if (switcher == 2)
                {
                    switchGoalkeeperPair(temp3, temp4);
                }
                else if (switcher == 3)
                {
                    switchGoalkeeperPair(temp1, temp4);
                }
            }
        }
    }

    /// <summary>
    /// Sets the finished-move count to 2. This restarts shuffling when targetSwitch is 2; when
    /// targetSwitch is 4, the values do not match.
    /// </summary>
    public void resetSwitch()
    {
        readyToSwitch = 2;
    }

    /// <summary>
    /// Each frame runs, in order: the game-over check, the speed step, shuffling, then the arrow
    /// cycle. The tutorial drives shuffles while the good-luck flag is unset and the tutorial
    /// object exists; once the flag is set, switchLogic takes over. If the flag is unset and the
    /// tutorial object is gone, no shuffle runs.
    /// </summary>
    private void Update()
    {
        gameOver();
        gameSpeed();

        if (!goodLuckShown && GameObject.Find("tutorial") != null)
        {
            tutorial();
        }
        else if (goodLuckShown)
        {
            switchLogic();
        }

        showArrow();
    }

    /// <summary>
    /// Fades a sprite in from alpha 0, raising alpha by 0.01 per frame for about 100 frames, then
    /// sets it to opaque white. The null checks cover the object being destroyed during the fade,
    /// since Unity reports destroyed objects as null. The first assignment has no such check, so
    /// obj must exist when the fade starts.
    /// </summary>
    private IEnumerator fadeIN(GameObject obj)
    {
        obj.transform.GetComponent<SpriteRenderer>().color = new Color(obj.transform.GetComponent<SpriteRenderer>().color.r,
        obj.transform.GetComponent<SpriteRenderer>().color.g,
        obj.transform.GetComponent<SpriteRenderer>().color.b,
        0f);

        for (float i = 0; i < 1f;)
        {
            if (obj != null)
            {
                obj.transform.GetComponent<SpriteRenderer>().color = new Color(obj.transform.GetComponent<SpriteRenderer>().color.r,
                                                                               obj.transform.GetComponent<SpriteRenderer>().color.g,
                                                                               obj.transform.GetComponent<SpriteRenderer>().color.b,
                                                                               i);
            }
            i = i + 0.01f;
            yield return null;
        }

        if (obj != null)
        {
            // The final colour is pure white, so any tint in the sprite's earlier colour is
            // replaced.
            obj.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
        }
    }
}
