/*
 * Runs the player for one play session. Awake reads saved totals and shop choices from PlayerPrefs
 * to set the player's look, size, speed, health and starting boost charges, and Update turns
 * joystick input into a velocity that PlayerMotor applies. Collisions collect pickups and boost
 * charges, and triggers score targets or end the run. Scoring raises Time.timeScale through the
 * shared time and timeSpeed fields, which xTime, OnTime and OffTime also change. The public boost
 * methods each spend one charge, and the timed ones schedule their Off method 10.5 s later via
 * Invoke. GameOver adds the run's gains to the saved totals and pauses the game until
 * ContinueGame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
[RequireComponent(typeof(PlayerMotor))]
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Indexed by the SelectNumberClass value 0 to 6, so Awake needs seven materials here.
    /// </summary>
    public Material[] playerMaterial;
    public GameObject platform;

    public GameObject PanelBoost;
    public GameObject FlyBoost;
    public GameObject TimeBoost;
    public GameObject JumpBoost;
    public GameObject SpeedBoost;
    public GameObject PlatformBoost;

    /// <summary>
    /// Boost charges. Awake seeds them from the class and perk, each pickup adds one, and each
    /// boost method spends one.
    /// </summary>
    private int countFly;
    private int countTime;
    private int countJump;
    private int countSpeed;
    private int countPlatform;

    public TextMeshProUGUI FlyBoostText;
    public TextMeshProUGUI TimeBoostText;
    public TextMeshProUGUI JumpBoostText;
    public TextMeshProUGUI SpeedBoostText;
    public TextMeshProUGUI PlatformBoostText;

    public GameObject PanelGameOver;
    public TextMeshProUGUI TrophyTextBefore;
    public TextMeshProUGUI CoinTextBefore;
    public TextMeshProUGUI GemTextBefore;
    public TextMeshProUGUI TrophyTextAfter;
    public TextMeshProUGUI CoinTextAfter;
    public TextMeshProUGUI GemTextAfter;

    private Rigidbody rb;
    private Joystick joystick;

    /// <summary>
    /// The Max fields hold the totals read from PlayerPrefs in Awake, and the Level fields hold
    /// what this run has gained. GameOver saves their sums.
    /// </summary>
    private int trophyMax;
    private int trophyLevel;
    private int coinMax;
    private int coinLevel;
    private int gemMax;
    private int gemLevel;

   public Color[] color;

    /// <summary>
    /// Prefab spawned at (0, 5, 0) when the run starts and again each time the StringTime bar
    /// fills.
    /// </summary>
    public GameObject Destroy;

    private PlayerMotor motor;

    public float sensitiveX = 3f;

    /// <summary>
    /// Trophies added for each target scored in OnTriggerStay.
    /// </summary>
    public int xScore;

    public float minX = -360f;
    public float maxX = 360f;

    private float rotX;

    private Quaternion originalRot;

    /// <summary>
    /// One trail gradient per SelectNumberStreak value, 0 to 6.
    /// </summary>
    public Gradient[] gradient;

    public float xMov;
    public float zMov;

    public bool gameOver;

    /// <summary>
    /// True while xTime's x2 mode is on.
    /// </summary>
    private bool click;

    /// <summary>
    /// Captured in Awake so that ContinueGame can put the player back here.
    /// </summary>
    private Vector3 startPos;

    /// <summary>
    /// Reports the achievement as fully complete through Unity's Social API. The callback ignores
    /// whether the report succeeded.
    /// </summary>
    private void GetAchiv(string id)
    {
        Social.ReportProgress(id, 100.0, success => { });
    }

    private void Awake()
    {
        // GetInt returns 0 for a key that was never stored, so a first run starts every total at
        // zero.
        trophyMax = PlayerPrefs.GetInt("Trophy");
        coinMax = PlayerPrefs.GetInt("Coin");
        gemMax = PlayerPrefs.GetInt("Gem");

        // trophyLevel is still 0 at this point, so the counter shows 0 at the start of each run.
        GameObject.Find("TrophyText").GetComponent<TextMeshProUGUI>().text = trophyLevel.ToString();

        // GameOver leaves timeScale at 0, and that global value outlives scene loads, so it is
        // reset here before any movement or Invoke depends on it.
        Time.timeScale = 1;

        joystick = GameObject.Find("Fixed Joystick").GetComponent<Joystick>();

        rb = GetComponent<Rigidbody>();

        originalRot = transform.localRotation;

        motor = GetComponent<PlayerMotor>();

        // The first Destroy object appears immediately; StringTime spawns the later ones.
        Instantiate(Destroy, new Vector3(0, 5, 0), Quaternion.identity);

        // Repeats every 0.05 s of scaled time. At +0.005 per tick the bar fills in about 200
        // ticks, which is 10 s at timeScale 1 and less as scoring raises timeScale.
        InvokeRepeating("StringTime", 0, 0.05f);

        startPos = transform.position;

        // Default look; a class branch below may replace it.
        GetComponent<Renderer>().material = playerMaterial[0];

        // A trail gradient is applied only when the selected streak is also unlocked, meaning its
        // key is stored as 1. Otherwise the TrailRenderer keeps its current gradient.
        if (PlayerPrefs.GetInt("SelectNumberStreak") == 0 && PlayerPrefs.GetInt("Gray Asphalt") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[0];
        }

        if (PlayerPrefs.GetInt("SelectNumberStreak") == 1 && PlayerPrefs.GetInt("Fiery Fire") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[1];
        }

        if (PlayerPrefs.GetInt("SelectNumberStreak") == 2 && PlayerPrefs.GetInt("Blue Fire") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[2];
        }

        if (PlayerPrefs.GetInt("SelectNumberStreak") == 3 && PlayerPrefs.GetInt("Gray Grass") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[3];
        }

        if (PlayerPrefs.GetInt("SelectNumberStreak") == 4 && PlayerPrefs.GetInt("Yellow Sky") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[4];
        }

        if (PlayerPrefs.GetInt("SelectNumberStreak") == 5 && PlayerPrefs.GetInt("Flame") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[5];
        }

        if (PlayerPrefs.GetInt("SelectNumberStreak") == 6 && PlayerPrefs.GetInt("Rainbow") == 1)
        {
            GetComponent<TrailRenderer>().colorGradient = gradient[6];
        }

        // At most one class branch runs, because each one tests a different SelectNumberClass
        // value. A locked class keeps the default material and stats. Field initializers run
        // before Awake, so speed starts at 5 and health at 1 when these branches change them.
        if (PlayerPrefs.GetInt("SelectNumberClass") == 0)
        {
            GetComponent<Renderer>().material = playerMaterial[0];
        }

        if (PlayerPrefs.GetInt("SelectNumberClass") == 1 && PlayerPrefs.GetInt("Builder") == 1)
        {
            GetComponent<Renderer>().material = playerMaterial[1];

            countPlatform += 1;
        }

        if (PlayerPrefs.GetInt("SelectNumberClass") == 2 && PlayerPrefs.GetInt("Scout") == 1)
        {
            GetComponent<Renderer>().material = playerMaterial[2];

            GameObject.Find("Camera2").GetComponent<Camera>().fieldOfView = 130;

            transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

            // Scout speed: 5 * 2 = 10.
            speed *= 2;

            health = 0.5f;

            countSpeed += 2;

            countJump += 1;
        }

        if (PlayerPrefs.GetInt("SelectNumberClass") == 3 && PlayerPrefs.GetInt("Tank") == 1)
        {
            GetComponent<Renderer>().material = playerMaterial[3];

            GameObject.Find("Camera2").GetComponent<Camera>().fieldOfView = 100;

            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

            // Dividing by 0.75 raises speed: 5 / 0.75 ≈ 6.67.
            speed /= 0.75f;

            health = 3f;

            countSpeed += 1;

            countJump += 1;
        }

        if (PlayerPrefs.GetInt("SelectNumberClass") == 4 && PlayerPrefs.GetInt("Sorcerer Time") == 1)
        {
            GetComponent<Renderer>().material = playerMaterial[4];

            GameObject.Find("Camera2").GetComponent<Camera>().fieldOfView = 120;

            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            // Dividing by 0.9 gives 5 / 0.9 ≈ 5.56.
            speed /= 0.9f;

            health = 0.9f;

            countSpeed += 1;

            countJump += 1;

            countPlatform += 1;

            countTime += 2;
        }

        if (PlayerPrefs.GetInt("SelectNumberClass") == 5 && PlayerPrefs.GetInt("Sorcerer Fly") == 1)
        {
            GetComponent<Renderer>().material = playerMaterial[5];

            GameObject.Find("Camera2").GetComponent<Camera>().fieldOfView = 120;

            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            speed /= 0.9f;

            health = 0.9f;

            countSpeed += 1;

            countJump += 1;

            countPlatform += 1;

            countTime += 2;

            countFly += 1;
        }

        if (PlayerPrefs.GetInt("SelectNumberClass") == 6 && PlayerPrefs.GetInt("Sorcerer Life") == 1)
        {
            GetComponent<Renderer>().material = playerMaterial[6];

            GameObject.Find("Camera2").GetComponent<Camera>().fieldOfView = 120;

            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            speed /= 0.9f;

            health = 0.9f;

            countSpeed += 3;

            countJump += 3;

            countPlatform += 3;

            countTime += 3;

            countFly += 3;
        }

        // The perk adds one charge on top of any class bonus, then reveals the boost panel and
        // that boost's button with the new count.
        if (PlayerPrefs.GetInt("SelectNumberPerks") == 1 && PlayerPrefs.GetInt("PlatformBoost") == 1)
        {
            countPlatform += 1;

            PanelBoost.SetActive(true);
            PlatformBoost.SetActive(true);

            PlatformBoostText.GetComponent<TextMeshProUGUI>().text = countPlatform.ToString();
        }

        if (PlayerPrefs.GetInt("SelectNumberPerks") == 2 && PlayerPrefs.GetInt("SpeedBoost") == 1)
        {
            countSpeed += 1;

            PanelBoost.SetActive(true);
            SpeedBoost.SetActive(true);

            SpeedBoostText.GetComponent<TextMeshProUGUI>().text = countSpeed.ToString();
        }

        if (PlayerPrefs.GetInt("SelectNumberPerks") == 3 && PlayerPrefs.GetInt("JumpBoost") == 1)
        {
            countJump += 1;

            PanelBoost.SetActive(true);
            JumpBoost.SetActive(true);

            JumpBoostText.GetComponent<TextMeshProUGUI>().text = countJump.ToString();
        }

        if (PlayerPrefs.GetInt("SelectNumberPerks") == 4 && PlayerPrefs.GetInt("TimeBoost") == 1)
        {
            countTime += 1;

            PanelBoost.SetActive(true);
            TimeBoost.SetActive(true);

            TimeBoostText.GetComponent<TextMeshProUGUI>().text = countTime.ToString();
        }

        if (PlayerPrefs.GetInt("SelectNumberPerks") == 5 && PlayerPrefs.GetInt("FlyBoost") == 1)
        {
            countFly += 1;

            PanelBoost.SetActive(true);
            FlyBoost.SetActive(true);

            FlyBoostText.GetComponent<TextMeshProUGUI>().text = countFly.ToString();
        }
    }

    private void StringTime()
    {
        // Image clamps fillAmount to the range 0 to 1, so once the sum passes 1 it sits at exactly
        // 1. On the next tick the else branch spawns a Destroy object and restarts the bar.
        if (GameObject.Find("StringTime").GetComponent<Image>().fillAmount < 1)
        {
            GameObject.Find("StringTime").GetComponent<Image>().fillAmount += 0.005f;
        }
        else if (GameObject.Find("StringTime").GetComponent<Image>().fillAmount == 1)
        {
            Instantiate(Destroy, new Vector3(0, 5, 0), Quaternion.identity);
            GameObject.Find("StringTime").GetComponent<Image>().fillAmount = 0;
        }
    }  

    private void AddGems()
    {
        // Gain for this run only; GameOver adds it to the saved total. The text plays its
        // animation and then shows the new count.
        gemLevel += 1;
        GameObject.Find("GemText").GetComponent<Animation>().Play();
        GameObject.Find("GemText").GetComponent<TextMeshProUGUI>().text = gemLevel.ToString();
    }

    private void AddCoin()
    {
        coinLevel += 1;
        GameObject.Find("CoinText").GetComponent<Animation>().Play();
        GameObject.Find("CoinText").GetComponent<TextMeshProUGUI>().text = coinLevel.ToString();
    }

    private void OnCollisionEnter(Collision other)
    {
        // Spawned pickups are matched by the "(Clone)" suffix that Instantiate adds to names, so a
        // scene-placed or renamed object does not match. The checks are separate ifs, not
        // else-ifs.
        if (other.gameObject.name == "Gem(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            AddGems();
            Destroy(other.gameObject);
        }
        if (other.gameObject.name == "PlusTrophy(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            // Integer Random.Range excludes its upper bound, so this adds 0 to 4. The minus pickup
            // can push trophyLevel below zero.
            trophyLevel += Random.Range(0, 5);
            Destroy(other.gameObject);
        }
        if (other.gameObject.name == "MinusTrophy(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            trophyLevel -= Random.Range(0, 5);
            Destroy(other.gameObject);
        }
        // Knockback components are integers from -3 to 2. Each hit removes a tenth of the
        // remaining health, e.g. 1 → 0.9 → 0.81, so repeated hits shrink it without reaching zero.
        // The bar shows health as it is, clamped to full for Tank's 3 until health drops below 1.
        if(other.gameObject.tag == "Enemy")
        {
            rb.AddForce(new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3)), ForceMode.Impulse);
            health -= health / 10;
            GameObject.Find("HealthProgress").GetComponent<Animation>().Play();
            GameObject.Find("HealthProgress").GetComponent<Image>().fillAmount = health / 1f;
        }
        if (other.gameObject.name == "Coin(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            AddCoin();
            Destroy(other.gameObject);
        }
        // Each boost pickup reveals the boost panel and button, adds one charge, and animates and
        // refreshes the count.
        if (other.gameObject.name == "Time(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            PanelBoost.SetActive(true);
            TimeBoost.SetActive(true);
            countTime += 1;
            TimeBoostText.GetComponent<Animation>().Play();
            TimeBoostText.GetComponent<TextMeshProUGUI>().text = countTime.ToString();
            Destroy(other.gameObject);
        }
        if (other.gameObject.name == "Fly(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            PanelBoost.SetActive(true);
            FlyBoost.SetActive(true);
            countFly += 1;
            FlyBoostText.GetComponent<Animation>().Play();
            FlyBoostText.GetComponent<TextMeshProUGUI>().text = countFly.ToString();
            Destroy(other.gameObject);
        }
        if (other.gameObject.name == "Speed(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            PanelBoost.SetActive(true);
            SpeedBoost.SetActive(true);
            countSpeed += 1;
            SpeedBoostText.GetComponent<Animation>().Play();
            SpeedBoostText.GetComponent<TextMeshProUGUI>().text = countSpeed.ToString();
            Destroy(other.gameObject);
        }
        if (other.gameObject.name == "Jump(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            PanelBoost.SetActive(true);
            JumpBoost.SetActive(true);
            countJump += 1;
            JumpBoostText.GetComponent<Animation>().Play();
            JumpBoostText.GetComponent<TextMeshProUGUI>().text = countJump.ToString();
            Destroy(other.gameObject);
        }
        if (other.gameObject.name == "Platform(Clone)")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(0);
            PanelBoost.SetActive(true);
            PlatformBoost.SetActive(true);
            countPlatform += 1;
            PlatformBoostText.GetComponent<Animation>().Play();
            PlatformBoostText.GetComponent<TextMeshProUGUI>().text = countPlatform.ToString();
            Destroy(other.gameObject);
        }
    }

    public void ContinueGame()
    {
        // timeScale returns to 1 regardless of xTime or earlier scoring. time, timeSpeed and click
        // keep their values, so the next scored target sets timeScale back to time.
        gameOver = false;
        Time.timeScale = 1;
        // Needed because OnFly may have switched gravity off before the run ended.
        rb.useGravity = true;

        PanelGameOver.SetActive(false);

        transform.position = startPos;
    }

    private void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires every physics step while the overlap lasts. Retagging the target to
        // "Destroy" makes it score only once.
        if (other.gameObject.tag == "Destro")
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(8);
            GameObject.Find("StringTimeImage").GetComponent<Animation>().Play();
            other.gameObject.tag = "Destroy";
            trophyLevel += xScore;
            GameObject.Find("TrophyText").GetComponent<Animation>().Play();
            GameObject.Find("TrophyText").GetComponent<TextMeshProUGUI>().text = trophyLevel.ToString();
            // Integer ranges: a coin comes on 1 of 10 values, a gem on 1 of 25.
            if (Random.Range(0, 10) == 1)
            {
                AddCoin();
            }
            if (Random.Range(0, 25) == 1)
            {
                AddGems();
            }
            
            // Each score speeds up the game. With timeSpeed 0.05, time goes 1 → 1.05 → 1.10, and
            // with x2 on the steps are 0.1. Writing time into timeScale also replaces any halving
            // from OnTime.
            time += timeSpeed;
            Time.timeScale = time;
        }
        else if (other.gameObject.tag == "Respawn")
        {
            // Entering a Respawn-tagged trigger ends the run.
            gameOver = true;
            GameOver();
        }
    }

    public void GameOver()
    {
        // The guard means a direct call does nothing unless the run has already ended.
        if (gameOver == true)
        {
            PanelGameOver.SetActive(true);

            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(2);

            TrophyTextBefore.GetComponent<TextMeshProUGUI>().text = trophyMax.ToString();
            // Each saved total is the run's gain plus the value read in Awake. For example, 120
            // saved trophies plus 15 from this run stores 135.
            TrophyTextAfter.GetComponent<TextMeshProUGUI>().text = (trophyLevel + trophyMax).ToString();
            PlayerPrefs.SetInt("Trophy", trophyLevel + trophyMax);

            CoinTextBefore.GetComponent<TextMeshProUGUI>().text = coinMax.ToString();
            CoinTextAfter.GetComponent<TextMeshProUGUI>().text = (coinLevel + coinMax).ToString();
            PlayerPrefs.SetInt("Coin", coinLevel + coinMax);

            GemTextBefore.GetComponent<TextMeshProUGUI>().text = gemMax.ToString();
            GemTextAfter.GetComponent<TextMeshProUGUI>().text = (gemLevel + gemMax).ToString();
            PlayerPrefs.SetInt("Gem", gemLevel + gemMax);

            // Pausing stops Update's movement and every scaled Invoke until ContinueGame restores
            // timeScale.
            Time.timeScale = 0;
        }
    }

    public void OnTime()
    {
        // The button's animation works as a cooldown: no second charge can be spent while it
        // plays.
        if(countTime > 0 && TimeBoost.GetComponent<Animation>().isPlaying == false)
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(11);

            TimeBoost.GetComponent<Animation>().Play();

            countTime -= 1;

            // Halves the current timeScale, and OffTime doubles whatever value it finds later.
            // Invoke counts scaled time, so at half speed the 10.5 s delay takes longer in real
            // time.
            Time.timeScale /= 2;

            Invoke("OffTime", 10.5f);

            TimeBoostText.GetComponent<TextMeshProUGUI>().text = countTime.ToString();
        }
    }

    public void OnFly()
    {
        if (countFly > 0 && FlyBoost.GetComponent<Animation>().isPlaying == false)
        {
            GetAchiv("ACHIEVEMENT_ID_PLACEHOLDER_FLY");

            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(3);

            FlyBoost.GetComponent<Animation>().Play();

            countFly -= 1;

            // A small upward impulse, then gravity switches off so the player floats until OffFly
            // restores it.
            rb.AddForce(transform.up * 2, ForceMode.Impulse);

            rb.useGravity = false;

            Invoke("OffFly", 10.5f);

            FlyBoostText.GetComponent<TextMeshProUGUI>().text = countFly.ToString();
        }
    }

    private void OffFly()
    {
        GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(12);

        rb.useGravity = true;

        // The button hides only when no charges remain and its animation has finished; otherwise
        // it stays for the next use.
        if (countFly == 0 && FlyBoost.GetComponent<Animation>().isPlaying == false)
        {
            FlyBoost.SetActive(false);
        }
    }

    public void OnPlatform()
    {
        if(countPlatform > 0 && PlatformBoost.GetComponent<Animation>().isPlaying == false)
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(9);

            PlatformBoost.GetComponent<Animation>().Play();

            // The platform spawns at the player's x and z at a fixed height of 2.15.
            Instantiate(platform, new Vector3(transform.position.x, 2.15f, transform.position.z), Quaternion.identity);

            countPlatform -= 1;

            PlatformBoostText.GetComponent<TextMeshProUGUI>().text = countPlatform.ToString();

            // OffPlatform only plays a sound and may hide the button; the spawned platform is not
            // removed there.
            Invoke("OffPlatform", 10.5f);
        }
    }

    public void xTime()
    {
        // First press doubles both the per-score step and the current timeScale, then syncs time
        // so later scores continue from the new value. The second press halves both, e.g.
        // timeSpeed 0.05 → 0.1 → 0.05.
        if(click == false)
        {
            GameObject.Find("xTime").GetComponent<Image>().color = Color.red;
            GameObject.Find("xTimeText").GetComponent<TextMeshProUGUI>().text = "x2";
            timeSpeed *= 2;
            Time.timeScale *= 2;
            time = Time.timeScale;

            click = true;

            GetAchiv("ACHIEVEMENT_ID_PLACEHOLDER_SPEEDUP");
        }
        else if (click == true)
        {
            GameObject.Find("xTime").GetComponent<Image>().color = Color.green;
            GameObject.Find("xTimeText").GetComponent<TextMeshProUGUI>().text = "x1";
            timeSpeed /= 2;
            Time.timeScale /= 2;
            time = Time.timeScale;

            click = false;
        }
    }

    private void OffPlatform()
    {
        GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(12);

        if (countPlatform == 0 && PlatformBoost.GetComponent<Animation>().isPlaying == false)
        {
            PlatformBoost.SetActive(false);
        }
    }

    private void OffTime()
    {
        GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(12);

        // Reverses OnTime by doubling the current value. This restores the earlier speed only if
        // nothing else changed timeScale in the meantime.
        Time.timeScale *= 2;

        if (countTime == 0 && TimeBoost.GetComponent<Animation>().isPlaying == false)
        {
            TimeBoost.SetActive(false);
        }
    }

    public void Jump()
    {
        // Unlike the timed boosts, Jump has no animation check, so charges can be spent back to
        // back. The button hides as soon as the last charge is used.
        if(countJump > 0)
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(4);
            
            countJump -= 1;
            // An impulse of 8 along the player's up axis, four times the fly boost's.
            rb.AddForce(transform.up * 8, ForceMode.Impulse);

            JumpBoostText.GetComponent<TextMeshProUGUI>().text = countJump.ToString();
            
            if(countJump == 0)
            {
                JumpBoost.SetActive(false);
            }
        }
    }

    public void Speed()
    {
        if(countSpeed > 0 && SpeedBoost.GetComponent<Animation>().isPlaying == false)
        {
            GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(10);
            
            SpeedBoost.GetComponent<Animation>().Play();

            countSpeed -= 1;

            // Doubles the current speed, e.g. Scout's 10 becomes 20. OffSpeed halves it after 10.5
            // s of scaled time.
            speed *= 2;

            Invoke("OffSpeed", 10.5f);

            SpeedBoostText.GetComponent<TextMeshProUGUI>().text = countSpeed.ToString();
        }
    }

    private void OffSpeed()
    {
        GameObject.Find("AudioBox").GetComponent<AudioBox>().PlaySound(12);
        speed /= 2;

        if(countSpeed == 0 && SpeedBoost.GetComponent<Animation>().isPlaying == false)
        {
            SpeedBoost.SetActive(false);
        }
    }

    /// <summary>
    /// Declared after the methods but initialized before Awake runs, so the class branches scale
    /// these starting values.
    /// </summary>
    float health = 1f;
    float speed = 5;

    private void Update()
    {
        // Joystick input is ignored while the game is paused at timeScale 0.
        if (Time.timeScale > 0)
        {
            xMov = joystick.Horizontal;
            zMov = joystick.Vertical;

            Vector3 _movHor = transform.right * xMov;
            Vector3 _movVer = transform.forward * zMov;

            // Normalizing makes any non-zero tilt move at full speed in its direction, diagonals
            // included. Zero input stays zero, which PlayerMotor treats as no movement.
            Vector3 _velocity = (_movHor + _movVer).normalized * speed;

            motor.Move(_velocity);
        }
    }

    /// <summary>
    /// Amount that each scored target adds to time; xTime doubles or halves it.
    /// </summary>
    public float timeSpeed = 0.05f;

    /// <summary>
    /// Target timeScale, raised and applied by OnTriggerStay and resynced by xTime.
    /// </summary>
    public float time = 1;
}
