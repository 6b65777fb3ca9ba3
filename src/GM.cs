/*
 * Builds a vertical course of brick prefabs, rocks, diamonds and clouds, and tracks score, speed
 * and play time while driving the menus and a chain of ten challenges kept in PlayerPrefs.
 * Placement runs through GetNextBrickLoc and Getxloc, which share lastBrickLoc, the xloc side
 * history and the current y-spacing fields, with blockshaperandmization choosing the prefab before
 * each step. Update first copies object references into static fields of Bricks and
 * particlesystem. Unless a challenge banner has just closed, it then applies the chosen ball
 * sprite, handles Escape, refreshes the challenge texts and checks challenge flags. Play starts
 * and stops through the static moves flags on Bricks, diamond1 and Ball, which start, Paused,
 * Resumed and CheckGameOver set together, and the static instance holds the first GM to wake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GM : MonoBehaviour
{
	public static int challanges = 0;

	public GameObject buydiamondscreen;

	public GameObject prefabBrick;

	public GameObject balcony;

	public GameObject window;

	public GameObject farnda;

	public GameObject prefabdimo1;

	public GameObject challangemenu;

	public GameObject describe;

	public GameObject decribechallimg;

	public GameObject nextchallimg;

	public GameObject rocks;

	public Text Timer;

	public Text speeds;

	/// <summary>
	/// Seconds added only while timerstart is true; movements shows it divided by ten.
	/// </summary>
	private float timertxt;

	private int txtspeed;

	public Text complatedchallengepush;

	public Text nextchallengepush;

	public Text replay;

	private int challange1;

	private int challange2;

	private int challange3;

	private int challange4;

	private int challange5;

	private int chall7;

	/// <summary>
	/// Run time counted toward the next speed step; movements clears it after each step.
	/// </summary>
	private float timerofspeeds;

	private float timerofrocks;

	public GameObject timershow;

	public GameObject speedshow;

	public GameObject diamo;

	/// <summary>
	/// Set in Awake by the first GM only; later GMs leave it pointing at the first.
	/// </summary>
	public static GM instance;

	public GameObject score;

	public GameObject ball;

	public GameObject gameOver;

	public GameObject pauses;

	public int hscore;

	public Text level;

	public Text chall1;

	public Text chall2;

	public Text chall3;

	public Text chall4;

	public Text chall5;

	public int diamons;

	public Text diamotxt;

	public Text diamoGOmenu;

	public Text ScoreGOmenu;

	private GameObject challnge1;

	private GameObject challnge5;

	private GameObject challnge3;

	public Sprite b1;

	public Sprite b2;

	public Sprite b3;

	public Sprite b4;

	public Sprite b5;

	public Sprite b6;

	public Sprite b7;

	public Sprite b8;

	public Sprite b9;

	public Sprite b10;

	public Sprite b11;

	public Sprite b12;

	public Sprite b13;

	private GameObject brickfinal;

	public Sprite rock1;

	public Sprite rock2;

	public Sprite rock3;

	public Sprite rock4;

	public Sprite rock5;

	private GameObject brick;

	private int z;

	private Bricks brick1;

	private Ball ball1;

	public float resetDelay = 1f;

	private float timer = 3f;

	private float timer1 = 3f;

	private float timer2 = 3f;

	private float timer3 = 3f;

	private float timer4 = 3f;

	private float timer5 = 3f;

	private float negtivebrick = -9f;

	private float positivebrick = 9f;

	/// <summary>
	/// Position of the most recent placement; every new brick, rock or diamond position is derived
	/// from it, so Setup, Setup2 and setupbricks continue from wherever the previous placement
	/// ended.
	/// </summary>
	private Vector3 lastBrickLoc = new Vector3(-13f, -66f, 0f);

	/// <summary>
	/// Side history for Getxloc: 2 marks a left (negative x) placement, 1 any other, 0 an empty
	/// slot; it is cleared on every side switch.
	/// </summary>
	private float[] xloc = new float[3];

	/// <summary>
	/// Setup places this many bricks in total; the level2 to level6 values are the brick indexes at
	/// which the vertical spacing tightens.
	/// </summary>
	private int numbofbricklevel1 = 250;

	private int numbofbricklevel2 = 20;

	private int numbofbricklevel3 = 50;

	private int numbofbricklevel4 = 100;

	private int numbofbricklevel5 = 175;

	private int numbofbricklevel6 = 250;

	private int zinpost = 90;

	private int zinnegt = -90;

	/// <summary>
	/// Setup tries a diamond on each brick index divisible by this, such as 0, 7 and 14.
	/// </summary>
	private int diamondlevel1 = 7;

	private int diamondlevel2 = 6;

	private int diamondlevel3 = 5;

	/// <summary>
	/// Current spacing rule read by GetNextBrickLoc; Setup overwrites it with the numbered sets
	/// below as its index passes each threshold, and the last set written stays in effect
	/// afterwards.
	/// </summary>
	private float ydistancebetweenbrick = 50f;

	private float yrangf = 30f;

	private float yrangl = 65f;

	private float ydistancebetweenbrick2 = 25f;

	private float yrangf2 = 20f;

	private float yrangl2 = 35f;

	private float ydistancebetweenbrick3 = 20f;

	private float yrangf3 = 20f;

	private float yrangl3 = 30f;

	private float ydistancebetweenbrick4 = 15f;

	private float yrangf4 = 15f;

	private float yrangl4 = 25f;

	private float ydistancebetweenbrick5 = 15f;

	private float yrangf5 = 15f;

	private float yrangl5 = 20f;

	/// <summary>
	/// Diamonds sit at x = +8 or -8, on the side opposite their brick.
	/// </summary>
	private float diamoxloc = 8f;

	/// <summary>
	/// Returned by movements; starts at 20 and grows by 2 per speed step.
	/// </summary>
	private int speed = 20;

	/// <summary>
	/// Seconds left for challenge 8; counted down in setcompnentofchallang.
	/// </summary>
	private float timerchallenge8 = 120f;

	/// <summary>
	/// Seconds the challenge banner decribechallimg stays visible before Update hides it.
	/// </summary>
	private float timerofbanner = 1f;

	private float timern22 = 0.5f;

	/// <summary>
	/// Countdown in seconds before play resumes after continues.
	/// </summary>
	private float timer3sec = 3f;

	public GameObject timerofchallange8;

	public GameObject startmenu;

	public GameObject continuemenu;

	private bool IncreaseTime;

	private bool IncreaseTimenotification2;

	private Vector3 dimoLoc;

	private Vector3 dimoLoc2;

	public bool timerstart;

	private bool stimer;

	public Text Timercontinue;

	public GameObject Timercontinue2;

	public GameObject GOmenu;

	private int index;

	/// <summary>
	/// Counter advanced by wall and cleared by Restwallindex.
	/// </summary>
	private int wallsindex;

	private int scoreGo;

	private float starttime = 3f;

	public GameObject pausemenu;

	public GameObject exitmenu;

	private float yofrock;

	private float xofrock;

	public GameObject kitegragment;

	private GameObject kitegragmentshape1;

	public GameObject kitegragment1;

	public GameObject kitegragment2;

	public GameObject kitegragment3;

	public GameObject kitegragment4;

	public GameObject kitegragment5;

	public GameObject kitegragment6;

	public GameObject kitegragment7;

	public GameObject kitegragment8;

	public GameObject kitegragment9;

	public GameObject kitegragment10;

	public GameObject kitegragment11;

	public GameObject kitegragment12;

	private float clowdx;

	private float clowdy;

	public GameObject clowd1;

	public GameObject clowd2;

	public GameObject clowd3;

	public GameObject clowd4;

	public GameObject clowds;

	private Vector3 clowdloc;

	/// <summary>
	/// Clearing timerstart keeps movements from adding time until start, Resumed or continues sets
	/// it.
	/// </summary>
	public void Start()
	{
		this.timerstart = false;
		// Keeps the scene's fragment for shape 1, since checkkiteshape replaces kitegragment.
		this.kitegragmentshape1 = this.kitegragment;
	}

	/// <summary>
	/// Runs before Start, so instance is set before any Start method uses it.
	/// </summary>
	private void Awake()
	{
		if (GM.instance == null)
		{
			GM.instance = this;
		}
	}

	/// <summary>
	/// Zero means an empty slot, so this empties the whole side history.
	/// </summary>
	private void ResetLocArray()
	{
		this.xloc[0] = 0f;
		this.xloc[1] = 0f;
		this.xloc[2] = 0f;
	}

	/// <summary>
	/// Places the current prefabBrick at lastBrickLoc; the caller must move lastBrickLoc first.
	/// </summary>
	private void Instantiatebricksnegtive()
	{
		UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity);
	}

	private void Instantiatebrickspostive()
	{
		UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity);
	}

	/// <summary>
	/// Setup sends indexes 4, 19 and 99 here instead of placing a plain brick, keeping the instance
	/// in challnge3, challnge1 or challnge5; setlevelsbrickanddimo hands challnge3 to Bricks.
	/// </summary>
	private void level1objectdetect(int i)
	{
		if (i == 19)
		{
			this.challnge1 = UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity) as GameObject;
		}
		if (i == 4)
		{
			this.challnge3 = UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity) as GameObject;
		}
		if (i == 99)
		{
			this.challnge5 = UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity) as GameObject;
		}
	}

	/// <summary>
	/// The roll lies in [0, 10), and only rolls strictly inside (0,1), (1,2), (2,3), (3,4) or (4,5)
	/// change the choice; any other roll keeps the previous prefab and rock sprite. Example: a roll
	/// of 3.4 picks farnda with rock4. Rocks instantiated later from this.rocks carry the sprite
	/// set here.
	/// </summary>
	private void blockshaperandmization()
	{
		SpriteRenderer rockRenderer = this.rocks.GetComponent<SpriteRenderer>();
		float roll = UnityEngine.Random.value * 10f;
		if (roll > 0f && roll < 1f)
		{
			this.prefabBrick = this.balcony;
			rockRenderer.sprite = this.rock1;
		}
		if (roll > 1f && roll < 2f)
		{
			this.prefabBrick = this.window;
			rockRenderer.sprite = this.rock2;
		}
		if (roll > 2f && roll < 3f)
		{
			this.prefabBrick = this.farnda;
			rockRenderer.sprite = this.rock3;
		}
		if (roll > 3f && roll < 4f)
		{
			this.prefabBrick = this.farnda;
			rockRenderer.sprite = this.rock4;
		}
		if (roll > 4f && roll < 5f)
		{
			this.prefabBrick = this.balcony;
			rockRenderer.sprite = this.rock5;
		}
	}

	/// <summary>
	/// Places the five opening bricks for start. The fifth becomes challnge3 and gets a rock at
	/// random x within ±3.5 at its height.
	/// </summary>
	public void Setup2()
	{
		this.ResetLocArray();
		// Integer RandomRange excludes its upper bound, so diamondAt is 1..3 and diamondAt2 is 0..3.
		// One or two of the five bricks get a diamond, and only diamondAt2 can pick the first brick.
		int diamondAt = UnityEngine.Random.RandomRange(1, 4);
		int diamondAt2 = UnityEngine.Random.RandomRange(0, 4);
		for (int i = 0; i < 5; i++)
		{
			this.blockshaperandmization();
			this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
			if (i != 4)
			{
				UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity);
			}
			else
			{
				this.challnge3 = UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity) as GameObject;
				UnityEngine.Object.Instantiate(this.rocks, new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), this.lastBrickLoc.y, this.lastBrickLoc.z), Quaternion.identity);
			}
			// Example: diamondAt 2 and diamondAt2 0 put diamonds beside bricks 0 and 2; if both
			// draws are equal, only one diamond is placed.
			if (i == diamondAt || i == diamondAt2)
			{
				// A brick at or left of centre gets its diamond at x = +8, a brick on the right at
				// x = -8, in both cases 5 above the brick.
				if (this.lastBrickLoc.x <= 0f)
				{
					this.dimoLoc = new Vector3(this.diamoxloc, this.lastBrickLoc.y + 5f, 0f);
					this.dimoLoc2 = new Vector3(this.diamoxloc, this.lastBrickLoc.y + 7f, 0f);
				}
				else
				{
					this.dimoLoc = new Vector3(-this.diamoxloc, this.lastBrickLoc.y + 5f, 0f);
				}
				UnityEngine.Object.Instantiate(this.prefabdimo1, this.dimoLoc, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Returns the next brick position for the caller to instantiate and counts calls in index. The
	/// point from GetNextBrickLoc is lowered by 30, and that lowered point becomes lastBrickLoc, so
	/// the next step starts from it. Example: last y 100 and a step of 40 give 140, stored and
	/// returned as 110. The 20th call completes challenge 1, and the 50th completes challenge 9
	/// once challenge 8 is done.
	/// </summary>
	public Vector3 setupbricks()
	{
		this.index++;
		this.blockshaperandmization();
		this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
		this.lastBrickLoc = new Vector3(this.lastBrickLoc.x, this.lastBrickLoc.y - 30f, this.lastBrickLoc.z);
		if (this.index == 20 && PlayerPrefs.GetInt("challange1") == 0)
		{
			PlayerPrefs.SetInt("challange1", 1);
			this.passchall1();
		}
		if (PlayerPrefs.GetInt("challange8") == 1 && this.index == 50 && PlayerPrefs.GetInt("challange9") == 0)
		{
			PlayerPrefs.SetInt("challange9", 1);
			this.passchall1();
		}
		return this.lastBrickLoc;
	}

	/// <summary>
	/// Returns a rock position at random x in [-2, 2], level with the last brick.
	/// </summary>
	public Vector3 setuprocks()
	{
		Vector3 rockLoc;
		if (this.lastBrickLoc.x <= 0f)
		{
			rockLoc = new Vector3(UnityEngine.Random.Range(-2f, 2f), this.lastBrickLoc.y, this.lastBrickLoc.z);
		}
		else
		{
			rockLoc = new Vector3(UnityEngine.Random.Range(-2f, 2f), this.lastBrickLoc.y, this.lastBrickLoc.z);
		}
		return rockLoc;
	}

	/// <summary>
	/// Returns a diamond position 5 above the last brick on the opposite side, at z 0.
	/// </summary>
	public Vector3 setupdiamond()
	{
		Vector3 diamondLoc;
		if (this.lastBrickLoc.x <= 0f)
		{
			diamondLoc = new Vector3(this.diamoxloc, this.lastBrickLoc.y + 5f, 0f);
		}
		else
		{
			diamondLoc = new Vector3(-this.diamoxloc, this.lastBrickLoc.y + 5f, 0f);
		}
		return diamondLoc;
	}

	/// <summary>
	/// Places numbofbricklevel1 bricks in one pass. Indexes 0 to 19 use the current spacing (50,
	/// 30, 65 at first). At 20, 50, 100 and 175 each band copies its tighter spacing set into the
	/// current fields before stepping. Because numbofbricklevel6 equals numbofbricklevel1, every
	/// index falls in exactly one band.
	/// </summary>
	public void Setup()
	{
		this.ResetLocArray();
		for (int i = 0; i < this.numbofbricklevel1; i++)
		{
			if (i < this.numbofbricklevel2)
			{
				this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
			}
			if (this.numbofbricklevel2 <= i && i < this.numbofbricklevel3)
			{
				this.ydistancebetweenbrick = this.ydistancebetweenbrick2;
				this.yrangf = this.yrangf2;
				this.yrangl = this.yrangl2;
				this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
			}
			if (this.numbofbricklevel3 <= i && i < this.numbofbricklevel4)
			{
				this.ydistancebetweenbrick = this.ydistancebetweenbrick3;
				this.yrangf = this.yrangf3;
				this.yrangl = this.yrangl3;
				this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
			}
			if (this.numbofbricklevel4 <= i && i < this.numbofbricklevel5)
			{
				this.ydistancebetweenbrick = this.ydistancebetweenbrick4;
				this.yrangf = this.yrangf4;
				this.yrangl = this.yrangl4;
				this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
			}
			if (this.numbofbricklevel5 <= i && i < this.numbofbricklevel6)
			{
				this.ydistancebetweenbrick = this.ydistancebetweenbrick5;
				this.yrangf = this.yrangf5;
				this.yrangl = this.yrangl5;
				this.lastBrickLoc = this.GetNextBrickLoc(this.lastBrickLoc);
			}
			// Indexes 4, 19 and 99 are kept for challenges, and the last index becomes brickfinal.
			// Index 0 and indexes not divisible by 5 get a plain brick. Other multiples of 5 get
			// no brick, and rock adds rocks only on multiples of 10. Example: index 15 places
			// nothing, while index 20 places two rocks.
			if (i == 99 || i == 4 || i == 19)
			{
				this.level1objectdetect(i);
			}
			else if (i != this.numbofbricklevel1 - 1)
			{
				if (i % 5 != 0 || i == 0)
				{
					this.Instantiatebricksnegtive();
				}
				else
				{
					this.rock(i, this.lastBrickLoc.y);
				}
			}
			else
			{
				this.brickfinal = UnityEngine.Object.Instantiate(this.prefabBrick, this.lastBrickLoc, Quaternion.identity) as GameObject;
			}
			if (i % this.diamondlevel1 == 0)
			{
				// The product equals the y value only when Random.value is exactly 1 or y is 0, so
				// a diamond is placed on nearly every such index.
				float scaledY = this.lastBrickLoc.y * UnityEngine.Random.value;
				if (scaledY != this.lastBrickLoc.y)
				{
					if (this.lastBrickLoc.x <= 0f)
					{
						// Integer RandomRange(5, 9) raises the diamond 5 to 8 units above the
						// brick.
						this.dimoLoc = new Vector3(this.diamoxloc, this.lastBrickLoc.y + UnityEngine.Random.RandomRange(5, 9), 0f);
					}
					else
					{
						this.dimoLoc = new Vector3(-this.diamoxloc, this.lastBrickLoc.y + UnityEngine.Random.RandomRange(5, 9), 0f);
					}
					UnityEngine.Object.Instantiate(this.prefabdimo1, this.dimoLoc, Quaternion.identity);
				}
			}
			// Chooses the shape for the next index, so the first brick uses whatever prefabBrick
			// held before Setup.
			this.blockshaperandmization();
		}
	}

	/// <summary>
	/// Acts only when i is divisible by 10. It places one rock at brick height with x in [-9, 9],
	/// and a second rock 40 higher with x shifted by +4, so in [-5, 13].
	/// </summary>
	public void rock(int i, float y)
	{
		if (i % 10 == 0)
		{
			UnityEngine.Object.Instantiate(this.rocks, new Vector3(UnityEngine.Random.RandomRange(-9f, 9f), this.lastBrickLoc.y, 0f), Quaternion.identity);
			UnityEngine.Object.Instantiate(this.rocks, new Vector3(UnityEngine.Random.RandomRange(-9f, 9f) + 4f, this.lastBrickLoc.y + 10f + 30f, 0f), Quaternion.identity);
		}
	}

	/// <summary>
	/// Returns 1 through 135 on successive calls, then 0 on the next call, and counts up from
	/// there.
	/// </summary>
	public int wall()
	{
		this.wallsindex++;
		if (this.wallsindex > 135)
		{
			this.wallsindex = 0;
		}
		return this.wallsindex;
	}

	/// <summary>
	/// Runs every frame so Bricks and particlesystem always see the current ball, final brick and
	/// challenge-3 brick; the brick references stay null until they are placed.
	/// </summary>
	private void setlevelsbrickanddimo()
	{
		particlesystem.ball = this.ball;
		Bricks.ball = this.ball;
		Bricks.brickfinal = this.brickfinal;
		Bricks.brickchallange3 = this.challnge3;
	}

	/// <summary>
	/// Shapes 1 to 13 use sprites b1 to b13, and 14 to 17 reuse b4 to b7. Any other value,
	/// including the PlayerPrefs default of 0, leaves the sprite unchanged. Update calls this every
	/// frame.
	/// </summary>
	private void ballshape()
	{
		int shape = PlayerPrefs.GetInt("shape");
		if (shape == 1)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b1;
		}
		if (shape == 2)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b2;
		}
		if (shape == 3)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b3;
		}
		if (shape == 4)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b4;
		}
		if (shape == 5)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b5;
		}
		if (shape == 6)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b6;
		}
		if (shape == 7)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b7;
		}
		if (PlayerPrefs.GetInt("shape") == 8)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b8;
		}
		if (PlayerPrefs.GetInt("shape") == 9)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b9;
		}
		if (PlayerPrefs.GetInt("shape") == 10)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b10;
		}
		if (PlayerPrefs.GetInt("shape") == 11)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b11;
		}
		if (PlayerPrefs.GetInt("shape") == 12)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b12;
		}
		if (PlayerPrefs.GetInt("shape") == 13)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b13;
		}
		if (PlayerPrefs.GetInt("shape") == 14)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b4;
		}
		if (PlayerPrefs.GetInt("shape") == 15)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b5;
		}
		if (PlayerPrefs.GetInt("shape") == 16)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b6;
		}
		if (PlayerPrefs.GetInt("shape") == 17)
		{
			this.ball.GetComponent<SpriteRenderer>().sprite = this.b7;
		}
	}

	/// <summary>
	/// The first draw raises y by at most 10, which is below every spacing value set in this class,
	/// so y is always redrawn within [yrangf, yrangl]. Example: with the initial values, a last y
	/// of -66 gives a next y between -36 and -1. z is always 0.
	/// </summary>
	private Vector3 GetNextBrickLoc(Vector3 lastlocation)
	{
		Vector3 nextLoc = new Vector3();
		nextLoc.x = this.Getxloc(lastlocation.x);
		nextLoc.y = lastlocation.y + UnityEngine.Random.value * 10f;
		if (nextLoc.y - lastlocation.y < this.ydistancebetweenbrick)
		{
			nextLoc.y = lastlocation.y + UnityEngine.Random.Range(this.yrangf, this.yrangl);
		}
		return nextLoc;
	}

	/// <summary>
	/// Returns either the mirrored x or the same x. A flip is forced once all three history slots
	/// are filled, and otherwise decided by a coin toss. Each flip clears the history, and the new
	/// side is recorded in slot 2, then 1, then 0. Example: from -13 with no flips, bricks 1 to 3
	/// stay at -13 and brick 4 is forced to 13, so no more than three bricks in a row share a side.
	/// </summary>
	public float Getxloc(float oldlocation)
	{
		float newlocation = 0f;
		int slot = 0;
		if (this.xloc[2] != 0f && this.xloc[1] != 0f && this.xloc[0] != 0f)
		{
			newlocation = oldlocation * -1f;
			this.ResetLocArray();
		}
		else if (UnityEngine.Random.value < 0.5f)
		{
			newlocation = oldlocation * -1f;
		}
		else
		{
			newlocation = oldlocation;
		}
		if (newlocation != oldlocation)
		{
			this.ResetLocArray();
		}
		if (this.xloc[2] != 0f)
		{
			if (this.xloc[1] != 0f)
			{
				if (this.xloc[0] != 0f)
				{
					slot = 0;
				}
				else
				{
					slot = 0;
				}
			}
			else
			{
				slot = 1;
			}
		}
		else
		{
			slot = 2;
		}
		// Only whether a slot is non-zero matters to the checks above.
		if (newlocation < 0f)
		{
			this.xloc[slot] = 2f;
		}
		else
		{
			this.xloc[slot] = 1f;
		}
		return newlocation;
	}

	/// <summary>
	/// Ends the run: stops the timer, shows the ball fragments, hides the speed and time display
	/// and starts the game-over sequence. Once challenge 4 is done, each death adds to 4games
	/// toward challenge 5. A challange7dimo count below 3 is cleared, so the three diamonds for
	/// challenge 7 must come within one run.
	/// </summary>
	public void LoseLife()
	{
		this.timerstart = false;
		this.destroykite();
		this.IncreaseTime = false;
		this.timerchallenge8 = 120f;
		this.timershow.SetActive(false);
		this.speedshow.SetActive(false);
		this.CheckGameOver();
		if (PlayerPrefs.GetInt("challange4") == 1)
		{
			PlayerPrefs.SetInt("4games", PlayerPrefs.GetInt("4games") + 1);
		}
		if (PlayerPrefs.GetInt("challange7dimo") < 3)
		{
			PlayerPrefs.SetInt("challange7dimo", 0);
		}
	}

	/// <summary>
	/// Chooses the fragment prefab for the current shape, spawns it where the ball is and vibrates
	/// the device.
	/// </summary>
	private void destroykite()
	{
		this.checkkiteshape();
		UnityEngine.Object.Instantiate(this.kitegragment, this.ball.transform.position, Quaternion.identity);
		Handheld.Vibrate();
	}

	/// <summary>
	/// Hides the ball, counts the death, shows the game-over panel and stops all movers; GOmen
	/// follows after one second.
	/// </summary>
	private void CheckGameOver()
	{
		this.ball.active = false;
		this.calculatedeath();
		this.score.SetActive(false);
		this.diamo.SetActive(false);
		this.gameOver.SetActive(true);
		Bricks.moves = false;
		diamond1.moves = false;
		Ball.moves = false;
		base.Invoke("GOmen", 1f);
	}

	private void calculatedeath()
	{
		PlayerPrefs.SetInt("death", PlayerPrefs.GetInt("death") + 1);
	}

	/// <summary>
	/// Called by name from GOmen; swaps the game-over menu for the continue menu.
	/// </summary>
	private void Reset()
	{
		this.GOmenu.SetActive(false);
		this.continuemenu.SetActive(true);
	}

	private void Restwallindex()
	{
		this.wallsindex = 0;
	}

	/// <summary>
	/// Reloads the current scene, returning this object's fields to their initial values;
	/// PlayerPrefs and static fields such as the moves flags keep their values.
	/// </summary>
	private void Reset2()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public void reload()
	{
		base.Invoke("Reset2", 1f);
	}

	private void resetstrtmenu()
	{
	}

	/// <summary>
	/// scoreGo always takes the latest score, so the game-over menu shows it even when it is not a
	/// best.
	/// </summary>
	public void highscore(int score)
	{
		this.scoreGo = score;
		int storedBest = PlayerPrefs.GetInt("High Score");
		// The in-memory best moves only when this score beats it, and it is then raised to the
		// stored best if that is higher, and stored. A score that does not beat it stores nothing,
		// so a new scene's 0 leaves the stored best. Example: with a stored 40, a score of 30
		// gives 40 and no challenge, while a score of 50 gives 50 and can complete challenge 6.
		if (this.hscore < score)
		{
			this.hscore = score;
			if (this.hscore < storedBest)
			{
				this.hscore = storedBest;
			}
			else if (PlayerPrefs.GetInt("challange5") == 1 && PlayerPrefs.GetInt("challange6") == 0)
			{
				PlayerPrefs.SetInt("challange6", 1);
				this.decribechallimg.SetActive(true);
			}
			PlayerPrefs.SetInt("High Score", this.hscore);
		}
	}

	/// <summary>
	/// Reads the stored total before adding one, so the count grows across runs, and shows the new
	/// total.
	/// </summary>
	public void Destroydimons()
	{
		this.diamons = PlayerPrefs.GetInt("diamons");
		this.diamons++;
		this.diamotxt.text = this.diamons.ToString();
		PlayerPrefs.SetInt("diamons", this.diamons);
	}

	public void GOmenudata()
	{
		this.diamoGOmenu.text = PlayerPrefs.GetInt("diamons").ToString();
		this.ScoreGOmenu.text = this.scoreGo.ToString();
	}

	/// <summary>
	/// Shows the challenge banner; Update hides it after timerofbanner runs out.
	/// </summary>
	public void passchall1()
	{
		this.decribechallimg.SetActive(true);
	}

	/// <summary>
	/// Checks run only while the start menu is hidden. Each challenge flag goes from 0 to 1 once
	/// and shows the banner. Counter keys are compared for exact equality with their targets (1, 5,
	/// 4, 100).
	/// </summary>
	public void setcompnentofchallang()
	{
		if (!this.startmenu.active)
		{
			if (PlayerPrefs.GetInt("score30point") == 1 && PlayerPrefs.GetInt("challange2") == 0)
			{
				PlayerPrefs.SetInt("challange2", 1);
				this.decribechallimg.SetActive(true);
			}
			if (PlayerPrefs.GetInt("dimoch4") == 5 && PlayerPrefs.GetInt("challange4") == 0)
			{
				PlayerPrefs.SetInt("challange4", 1);
				this.decribechallimg.SetActive(true);
			}
			if (PlayerPrefs.GetInt("crushbrick5") == 1 && PlayerPrefs.GetInt("challange3") == 0)
			{
				PlayerPrefs.SetInt("challange3", 1);
				this.decribechallimg.SetActive(true);
			}
			// Needs challenge 4, and LoseLife adds to 4games only after challenge 4 is done, so
			// this counts deaths from then on.
			if (PlayerPrefs.GetInt("4games") == 4 && PlayerPrefs.GetInt("challange4") == 1 && PlayerPrefs.GetInt("challange5") == 0)
			{
				PlayerPrefs.SetInt("challange5", 1);
				this.decribechallimg.SetActive(true);
			}
			if (PlayerPrefs.GetInt("dimoch100") == 100 && PlayerPrefs.GetInt("challange10") == 0)
			{
				PlayerPrefs.SetInt("challange10", 1);
				this.decribechallimg.SetActive(true);
			}
			// The 120-second countdown runs only while the game is in play (bricks moving) on frames
			// that reach this check: start menu hidden, challenge 7 done and challenge 8 not done.
			// A death starts it again from 120 s.
			if (PlayerPrefs.GetInt("challange7") == 1 && PlayerPrefs.GetInt("challange8") == 0)
			{
				this.IncreaseTime = Bricks.moves;
				this.timerofchallange8.active = true;
				if (this.IncreaseTime)
				{
					this.timerchallenge8 = this.timerchallenge8 - Time.deltaTime;
				}
				if (this.timerchallenge8 <= 0f)
				{
					PlayerPrefs.SetInt("challange8", 1);
					this.decribechallimg.SetActive(true);
					this.timerofchallange8.active = false;
				}
			}
			if (PlayerPrefs.GetInt("challange7dimo") == 3 && PlayerPrefs.GetInt("challange7") == 0)
			{
				PlayerPrefs.SetInt("challange7", 1);
				this.decribechallimg.SetActive(true);
			}
		}
	}

	/// <summary>
	/// When the banner's time runs out, the rest of the frame is skipped. Escape closes the buy
	/// screen first, then the description, then the challenge menu; if none is open, it pauses a
	/// moving game, and otherwise it opens the exit menu.
	/// </summary>
	public void Update()
	{
		this.setlevelsbrickanddimo();
		if (this.decribechallimg.active)
		{
			this.timerofbanner = this.timerofbanner - Time.deltaTime;
			if (this.timerofbanner <= 0f)
			{
				this.decribechallimg.SetActive(false);
				this.timerofbanner = 1f;
				return;
			}
		}
		if (PlayerPrefs.GetInt("reply") == 1)
		{
			this.resetstrtmenu();
		}
		// The game-over menu stays hidden whenever the game-over panel is inactive.
		if (!this.gameOver.active)
		{
			this.GOmenu.SetActive(false);
		}
		this.ballshape();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.buydiamondscreen.active)
			{
				this.buydiamondscreen.SetActive(false);
			}
			else if (this.describe.active)
			{
				this.describe.SetActive(false);
			}
			else if (this.challangemenu.active)
			{
				this.challangemenu.SetActive(false);
			}
			else if (Bricks.moves)
			{
				this.Paused();
				this.pausemenu.SetActive(true);
			}
			else if (this.pausemenu || this.continuemenu)
			{
				this.exitmenu.SetActive(true);
			}
		}
		this.pushnotificationchallnge();
		this.setcompnentofchallang();
		// stimer, set by continues, drives the three-second resume countdown.
		if (this.stimer)
		{
			this.timerofcontinue();
		}
	}

	/// <summary>
	/// Shows the game-over menu. The stored death count, already raised by CheckGameOver, decides
	/// the next step: an odd count reloads the scene after one second, and an even count offers the
	/// continue menu. Example: a stored count going from 0 to 1 reloads; the next death, making it
	/// 2, offers continue.
	/// </summary>
	public void GOmen()
	{
		this.GOmenu.SetActive(true);
		this.GOmenudata();
		if (PlayerPrefs.GetInt("death") % 2 != 0)
		{
			base.Invoke("Reset2", 1f);
		}
		else
		{
			base.Invoke("Reset", 1f);
		}
	}

	/// <summary>
	/// Every completed flag overwrites both texts in order, so the highest completed challenge
	/// decides what is shown. Example: with challenges 1 to 3 done, the texts read 3/10 and
	/// challenge 4.
	/// </summary>
	private void pushnotificationchallnge()
	{
		if (PlayerPrefs.GetInt("challange1") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n1/10";
			this.nextchallengepush.text = "CHALLENGE 2\nSCORE 30 POINT ";
		}
		if (PlayerPrefs.GetInt("challange2") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n2/10";
			this.nextchallengepush.text = "CHALLENGE 3\nCRUSH BRICKS # 5 ";
		}
		if (PlayerPrefs.GetInt("challange3") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n3/10";
			this.nextchallengepush.text = "CHALLENGE 4\nGet 5 DIAMONDS";
		}
		if (PlayerPrefs.GetInt("challange4") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n4/10";
			this.nextchallengepush.text = "CHALLENGE 5\nPLAY 4 GAMES ";
		}
		if (PlayerPrefs.GetInt("challange5") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n5/10";
			this.nextchallengepush.text = "CHALLENGE 6\nCHANGE YOUR BEST SCORE ";
		}
		if (PlayerPrefs.GetInt("challange6") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n6/10";
			this.nextchallengepush.text = "CHALLENGE7\nCOLLECT 3 DIAMONDS";
		}
		if (PlayerPrefs.GetInt("challange7") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n7/10";
			this.nextchallengepush.text = "CHALLENGE 8\nPLAY GAME FOR 120 SEC NOT DIE";
		}
		if (PlayerPrefs.GetInt("challange8") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n8/10";
			this.nextchallengepush.text = "CHALLENGE 9\nPASS 50 BRICKS ";
		}
		if (PlayerPrefs.GetInt("challange9") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n9/10";
			this.nextchallengepush.text = "CHALLENGE 10\nGET 100 DIAMONDS";
		}
		if (PlayerPrefs.GetInt("challange10") == 1)
		{
			this.complatedchallengepush.text = "COMPLETED CHALLENGES\n10/10";
			this.nextchallengepush.text = "Congratulation";
		}
	}

	/// <summary>
	/// Speed rises by 2 each time 100 seconds of running time build up. The timer shows timertxt
	/// divided by ten in two-digit format, so 37 seconds display as 04.
	/// </summary>
	public int movements()
	{
		this.yofrock = this.ball.transform.position.y + 20f;
		this.xofrock = UnityEngine.Random.RandomRange(-6.8f, 6.8f);
		this.speeds.text = "+" + this.txtspeed;
		if (this.timerstart)
		{
			this.timerofspeeds += Time.deltaTime;
			this.timertxt += Time.deltaTime;
		}
		if (this.timerofspeeds / 10f >= 10f)
		{
			this.speed += 2;
			this.timerofspeeds = 0f;
		}
		this.speeds.text = "+" + this.speed;
		this.Timer.text = (this.timertxt / 10f).ToString("00");
		return this.speed;
	}

	/// <summary>
	/// Stops the clock and all movers together.
	/// </summary>
	public void Paused()
	{
		this.timerstart = false;
		Bricks.moves = false;
		diamond1.moves = false;
		Ball.moves = false;
	}

	/// <summary>
	/// Has no effect while the game-over panel is active.
	/// </summary>
	public void Resumed()
	{
		if (!this.gameOver.active)
		{
			this.timerstart = true;
			Bricks.moves = true;
			diamond1.moves = true;
			Ball.moves = true;
		}
	}

	/// <summary>
	/// Brings back the play display after a continue.
	/// </summary>
	public void showincontinue()
	{
		this.IncreaseTime = true;
		this.timershow.SetActive(true);
		this.speedshow.SetActive(true);
		this.score.SetActive(true);
		this.diamo.SetActive(true);
	}

	/// <summary>
	/// Ignored while the exit menu is open. The clock restarts at once, but the movers wait for
	/// timerofcontinue to finish.
	/// </summary>
	public void continues()
	{
		if (!this.exitmenu.active)
		{
			this.gameOver.SetActive(false);
			this.continuemenu.SetActive(false);
			this.ball.SetActive(true);
			this.stimer = true;
			this.timerstart = true;
		}
	}

	/// <summary>
	/// Ignored while the exit menu is open. It clears both wall counters, shows the ball and calls
	/// start by name after one second.
	/// </summary>
	public void play()
	{
		if (!this.exitmenu.active)
		{
			this.Restwallindex();
			walls.index = 0;
			this.ball.SetActive(true);
			base.Invoke("start", 1f);
		}
	}

	/// <summary>
	/// Places the opening bricks and clouds before setting the moves flags, so the course exists
	/// when movement begins.
	/// </summary>
	public void start()
	{
		this.score.SetActive(true);
		this.speedshow.SetActive(true);
		this.timershow.SetActive(true);
		this.Setup2();
		this.clowd();
		this.timerstart = true;
		Bricks.moves = true;
		diamond1.moves = true;
		Ball.moves = true;
	}

	/// <summary>
	/// Called from Update while stimer is set. At zero or below it resumes play, restores the
	/// display and stops itself; the label shows the remaining seconds in two-digit format.
	/// </summary>
	public void timerofcontinue()
	{
		this.timer3sec = this.timer3sec - Time.deltaTime;
		if (this.timer3sec <= 0f)
		{
			this.Resumed();
			this.showincontinue();
			this.stimer = false;
			this.Timercontinue2.SetActive(false);
		}
		this.Timercontinue.text = this.timer3sec.ToString("00");
	}

	/// <summary>
	/// Places the four starting clouds at fixed positions below the start, at z 4.
	/// </summary>
	public void clowd()
	{
		UnityEngine.Object.Instantiate(this.clowd4, new Vector3(1.11f, -40.01f, 4f), Quaternion.identity);
		UnityEngine.Object.Instantiate(this.clowd1, new Vector3(2.9f, -46.2f, 4f), Quaternion.identity);
		UnityEngine.Object.Instantiate(this.clowd3, new Vector3(3.1f, -54.1f, 4f), Quaternion.identity);
		UnityEngine.Object.Instantiate(this.clowd2, new Vector3(-4.4f, -49.3f, 4f), Quaternion.identity);
	}

	/// <summary>
	/// Returns the placement point for cloud 1 to 4; any other number returns the last point
	/// stored, initially the zero vector.
	/// </summary>
	public Vector3 clowd1in(int num)
	{
		if (num == 1)
		{
			this.clowdloc = new Vector3(2.9f, 20f, 4f);
		}
		if (num == 2)
		{
			this.clowdloc = new Vector3(-4.4f, 24f, 4f);
		}
		if (num == 3)
		{
			this.clowdloc = new Vector3(3.1f, 15f, 4f);
		}
		if (num == 4)
		{
			this.clowdloc = new Vector3(1.11f, 30f, 4f);
		}
		return this.clowdloc;
	}

	/// <summary>
	/// Shape 1 restores the fragment saved in Start, and shapes 2 to 13 use kitegragment1 to
	/// kitegragment12. Shapes 14 to 17 reuse kitegragment3 to kitegragment6, and any other value
	/// keeps the current fragment.
	/// </summary>
	public void checkkiteshape()
	{
		int shape = PlayerPrefs.GetInt("shape");
		if (shape == 1)
		{
			this.kitegragment = this.kitegragmentshape1;
		}
		if (shape == 2)
		{
			this.kitegragment = this.kitegragment1;
		}
		if (shape == 3)
		{
			this.kitegragment = this.kitegragment2;
		}
		if (shape == 4)
		{
			this.kitegragment = this.kitegragment3;
		}
		if (shape == 5)
		{
			this.kitegragment = this.kitegragment4;
		}
		if (shape == 6)
		{
			this.kitegragment = this.kitegragment5;
		}
		if (shape == 7)
		{
			this.kitegragment = this.kitegragment6;
		}
		if (PlayerPrefs.GetInt("shape") == 8)
		{
			this.kitegragment = this.kitegragment7;
		}
		if (PlayerPrefs.GetInt("shape") == 9)
		{
			this.kitegragment = this.kitegragment8;
		}
		if (PlayerPrefs.GetInt("shape") == 10)
		{
			this.kitegragment = this.kitegragment9;
		}
		if (PlayerPrefs.GetInt("shape") == 11)
		{
			this.kitegragment = this.kitegragment10;
		}
		if (PlayerPrefs.GetInt("shape") == 12)
		{
			this.kitegragment = this.kitegragment11;
		}
		if (PlayerPrefs.GetInt("shape") == 13)
		{
			this.kitegragment = this.kitegragment12;
		}
		if (PlayerPrefs.GetInt("shape") == 14)
		{
			this.kitegragment = this.kitegragment3;
		}
		if (PlayerPrefs.GetInt("shape") == 15)
		{
			this.kitegragment = this.kitegragment4;
		}
		if (PlayerPrefs.GetInt("shape") == 16)
		{
			this.kitegragment = this.kitegragment5;
		}
		if (PlayerPrefs.GetInt("shape") == 17)
		{
			this.kitegragment = this.kitegragment6;
		}
	}

	/// <summary>
	/// Picks a tint from walls.index in bands of ten; values below 5 stay white. The bands do not
	/// overlap, so at most one applies. Example: an index of 40 gives (0.957, 0.694, 0.631). The
	/// last band, 125 to 135, also sets walls.index back to 0, which restarts the colour cycle.
	/// </summary>
	public Color color()
	{
		Color color = new Color(1f, 1f, 1f, 1f);
		if (walls.index >= 5 && walls.index < 15)
		{
			color = new Color(0.9843137f, 0.91764706f, 0.7372549f, 1f);
		}
		if (walls.index >= 15 && walls.index < 25)
		{
			color = new Color(0.9254902f, 0.8392157f, 0.60784316f, 1f);
		}
		if (walls.index >= 25 && walls.index < 35)
		{
			color = new Color(0.8980392f, 0.7882353f, 0.50980395f, 1f);
		}
		else if (walls.index >= 35 && walls.index < 45)
		{
			color = new Color(0.95686275f, 0.69411767f, 0.6313726f, 1f);
		}
		else if (walls.index >= 45 && walls.index < 55)
		{
			color = new Color(0.9411765f, 0.61960787f, 0.54509807f, 1f);
		}
		else if (walls.index >= 55 && walls.index < 65)
		{
			color = new Color(1f, 0.5568628f, 0.45490196f, 1f);
		}
		else if (walls.index >= 65 && walls.index < 75)
		{
			color = new Color(0.5529412f, 0.5529412f, 0.5529412f, 1f);
		}
		else if (walls.index >= 75 && walls.index < 85)
		{
			color = new Color(0.5254902f, 0.5647059f, 0.59607846f, 1f);
		}
		else if (walls.index >= 85 && walls.index < 95)
		{
			color = new Color(0.38431373f, 0.38431373f, 0.38431373f, 1f);
		}
		else if (walls.index >= 95 && walls.index < 105)
		{
			color = new Color(0.18039216f, 0.20784314f, 0.3372549f, 1f);
		}
		else if (walls.index >= 105 && walls.index < 115)
		{
			color = new Color(0.38431373f, 0.38431373f, 0.38431373f, 1f);
		}
		else if (walls.index >= 115 && walls.index < 125)
		{
			color = new Color(0.5254902f, 0.5647059f, 0.59607846f, 1f);
		}
		else if (walls.index >= 125 && walls.index <= 135)
		{
			color = new Color(0.5529412f, 0.5529412f, 0.5529412f, 1f);
			walls.index = 0;
		}
		return color;
	}
}
