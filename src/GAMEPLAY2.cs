/*
 * Runs a cube-stacking round. start_game builds a column of random prefabs, and create_cube2
 * spawns a hovering cube at index stack_size+1 that move_cubel and move_cuber slide back and forth
 * while recoloring it. A click drops that cube. addnewcubetostack then looks for three or four
 * equal colors in a row: a match goes through flick's flash and then delete_cube, which scores,
 * while no match compacts the array at once. Either path then spawns the next cube through
 * create_cube2, which delete_cube does only while the game is not over. Update ends the round when
 * a non-base cube reports hitting the floor, and is_deleting and is_flick keep clicks out until
 * the next cube exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GAMEPLAY2 : MonoBehaviour {

	public Color colorStart = Color.white;
	public Color colorEnd = Color.red;

	public Transform[] cubesPrefabs3d;
	public Transform[] boomsPrefabs3d;
	public GameObject[] cubes3dstart;
	public GameObject[] cubes3d;
	/// <summary>
	/// rend and cubev cache each row's Renderer and CUBEVALUES; addnewcubetostack refreshes them
	/// before every scan, and flick reads rend across the detected range.
	/// </summary>
	public Renderer[] rend;
	public Material[] materials;
	public CUBEVALUES[] cubev;
	/// <summary>
	/// Indexed by detected_color-1; detected_color comes from cubecolor, which move_cubel and
	/// move_cuber set to 1–4, giving slots 0–3.
	/// </summary>
	public AudioSource[] gemsounds;

	public bool is_deleting;
	public bool is_detected;
	public bool is_start;
	public bool time_is_up;
	public bool is_gameover;
	public bool is_tabbed;
	public bool in_tabbed;
	public bool in_check;
	public bool is_flick;
	public bool clicked_ready;
	public bool clicked_ready2;

	public int detected_top;
	public int detected_bottom;
	public int color_number;
	public int stack_size;
	public int detected_color;
	public int deleted_stack_size;
	public int cam_previous;
	public int new_base;
	public int topcolor;
	public int lastcube;
	public int prelastcube;
	public int camstatic;

	/// <summary>
	/// Hold the last two picks of move_cubel and move_cuber so that each new color differs from
	/// both.
	/// </summary>
	public int mlastcube;
	public int mprelastcube;

	public GameObject boom;
	public GameObject finger;

	public bool newcube_move;

	public int stack_bottom;
	public int stack_top;

	public float slide_speed;
	public float slide_amount;

	public float scale_amount;
	public float scale_amount_starter;

	public float drop_point;
	public float cube_height;

	public GameObject Start_Point;
	Hashtable ht;
	public GameObject floor;
	public GameObject GAMEOVERBG;
	public GameObject GAMEOVERBG_OVERLAYS;

	Animator myanimatorBG;

	public GameObject SCOREBOX;
	Animator myanimatorSCORE;

	public GameObject newBoom;

	GameObject baseCube;

	public AudioSource opening;
	public AudioSource bottom;
	public AudioSource top;
	public AudioSource point;
	public AudioSource over;
	public AudioSource jackpot;
	public AudioSource success;
	public AudioSource cheers;
	public Text scoreText;
	public Text highscoreText;
	public Text endscoreText;

	Animator myanimatorBONUS;

	private int score;
	public int highscore;
	public Text bonusText;

	public Material material1;
	public Material material2;


	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		Physics.gravity = new Vector3(0,-10.0f, 0);

		is_deleting = false;
		is_detected = false;
		is_start = false;
		time_is_up = false;
		is_gameover = false;
		is_tabbed = false;
		in_tabbed = false;
		in_check = false;
		is_flick = false;
		clicked_ready = false;
		// clicked_ready2 starts true so the first click destroys finger once in Update; later
		// clicks skip that step.
		clicked_ready2 = true;

		drop_point=8.5f;
		cube_height=0.6f;

		// With stack_size 8, start_game fills rows 0 through 8, which is nine cubes; the sliding
		// cube always sits one index higher, at stack_size+1.
		stack_size=8;
		stack_bottom=0;
		stack_top=stack_size;
		cam_previous=0;
		// camstatic is the size the array is cut back to after each drop; topcolor -1 excludes no
		// color until delete_cube sets it.
		camstatic=stack_size;
		topcolor=-1;

		slide_speed=0.6f;
		slide_amount=1.0f;

		scale_amount=0.07f;
		scale_amount_starter= scale_amount;

		myanimatorBG = GAMEOVERBG.GetComponent<Animator>();
		myanimatorBONUS = bonusText.GetComponent<Animator>();
		myanimatorSCORE = SCOREBOX.GetComponent<Animator>();

		scoreText.text = "0X";
		endscoreText.text = "0";

		score = 0;

		// PlayerPrefs.GetInt returns 0 when no highscore has been saved yet.
		highscore=PlayerPrefs.GetInt("highscore");
		highscoreText.text = "BEST " + highscore.ToString();

		start_game();
	}



	// Update is called once per frame
	void Update () {
		if (clicked_ready & clicked_ready2) {
			clicked_ready2 = false;
			Destroy (finger);
		}

		if ((!is_gameover)&&(is_start)&&(!is_tabbed)) {

			// first_row skips row 0 when stack_bottom is 0 and starts at stack_bottom otherwise;
			// the loop stops at stack_size, so the sliding cube is never tested.
			int first_row = stack_bottom + 1;
			if (stack_bottom != 0) {
				first_row = first_row - 1;
			}
			for (int i = first_row; i < stack_size+1; i++) {
				CUBEVALUES cv = cubes3d [i].GetComponent<CUBEVALUES> ();
				// Any checked cube outside the base row that touches the floor ends the round;
				// setting is_gameover keeps later frames out of this block.
				if ((cv.rownum!=stack_bottom)&&(cv.hit_floor)) {
					is_gameover = true;
					Debug.Log ("GameOver!!!!!!!! " + cv.rownum + ". küp yere çarptı");
					StartCoroutine ("gameover");
					break;
				}
			}

		}

		// A drop is accepted only when no scan, flash or deletion is running; is_deleting stays
		// true until create_cube2 clears it.
		if ((Input.GetMouseButtonDown(0))&&(!is_gameover)&&(!is_deleting)&&(!is_flick)) {
			clicked_ready = true;
			StopCoroutine ("time_counter");

			is_deleting = true;
			Invoke("bottomplay",0.59f);

			Rigidbody rb = cubes3d[stack_size+1].GetComponent<Rigidbody>();
			rb.useGravity = true;

			// Clearing newcube_move ends the move_cubel/move_cuber chain, and iTween.Stop halts
			// the slide under way.
			newcube_move = false;
			iTween.Stop ();

			prelastcube = lastcube;
			lastcube = mlastcube;
			// The dropped cube now counts as the top row, and the spawn height rises by one cube,
			// for example from 8.5 to 9.1.
			stack_size = stack_size+1;
			drop_point = drop_point + cube_height;
			// The 0.7 s delay gives the cube time to fall before the colors are scanned.
			Invoke("addnewcubetostack",0.7f);
			StartCoroutine("time_counter");
			Debug.Log("create git!!!");
		}

	}
	/// <summary>
	/// The best score is written to PlayerPrefs only here, before the GAME scene is reloaded.
	/// </summary>
	public void restart(){
		PlayerPrefs.SetInt("highscore",highscore);
		PlayerPrefs.Save();
		Application.LoadLevel("GAME");
	}

	public void start_game(){
		lastcube = -1;
		prelastcube = -1;
		// cube_id starts equal to lastcube (-1), so the while loop draws at least once. Each
		// prefab then differs from the two placed below it: after 2 on top of 0, only 1 or 3 can
		// follow.
		int cube_id = -1;
		for (int i = stack_bottom; i < stack_size+1; i++) {
			while (lastcube == cube_id || prelastcube == cube_id) {
				cube_id = UnityEngine.Random.Range (0, 4);
			}
			prelastcube = lastcube;
			lastcube = cube_id;

			GameObject newCube = Instantiate(cubesPrefabs3d[cube_id].gameObject, new Vector3(0,0,0), Quaternion.identity); 
			// Rows are placed twice a cube height apart, so row 0 is at y 1.2 and row 8 at y 10.8.
			newCube.transform.position = new Vector3(0,(i+1)*2*cube_height,0);
			CUBEVALUES myCube = newCube.GetComponent<CUBEVALUES>();
			myCube.rownum = i;

			newCube.transform.rotation = Quaternion.Euler(0,35,0);
			cubes3d[i] = newCube;
		}
		is_start = true;
		Invoke("openingplay",0.3f);
		Invoke("create_cube2",1.2f);
	}

	public void deleting_over(){
		is_deleting = false;
	}



	/// <summary>
	/// Shows the game-over panels by triggering both animators and moving the overlay to half the
	/// screen height in 0.25 s.
	/// </summary>
	IEnumerator gameover(){
		myanimatorBG.SetTrigger("in");
		myanimatorSCORE.SetTrigger("in");
		ht = new Hashtable();
		ht.Add("id", "jumper");
		ht.Add("y", Screen.height / 2);
		ht.Add("time",0.25f);
		ht.Add("easetype",iTween.EaseType.linear);
		iTween.MoveTo(GAMEOVERBG_OVERLAYS, ht); 
		over.Play();
		yield return new WaitForSeconds(3);
	}

	/// <summary>
	/// Sets time_is_up 2.2 s after it starts; each drop and each delete_cube restart it.
	/// </summary>
	IEnumerator time_counter(){
		yield return new WaitForSeconds (2.2f);
		time_is_up = true;
	}

	/// <summary>
	/// Recenters the tower, widens the top three cubes, then flashes the matched run before handing
	/// over to delete_cube.
	/// </summary>
	IEnumerator flick(){
		if (!is_gameover){
			if (!is_gameover){
				correct_tower ();
			}
						yield return new WaitForSeconds (0.35f);
						CUBEVALUES cv = cubes3d [stack_size - 3].GetComponent<CUBEVALUES> ();
						// A negative cubecolor marks a cube already handled by delete_cube, in
						// which case the widening grows on top of the last amount; otherwise it
						// falls back to the starting 0.07.
						if (cv.cubecolor < 0) {
							scale_amount = scale_amount + scale_amount_starter;
						} else {
							scale_amount = scale_amount_starter;
						}

						// Rows stack_size-2 through stack_size, the top three stacked cubes, grow
						// in x and z over 0.1 s.
						for (int i = stack_size -2; i < stack_size+1; i++) {
							ht = new Hashtable ();
							ht.Add ("id3", "jumper3");
							ht.Add ("z", cubes3d [i].transform.localScale.z + scale_amount);
							ht.Add ("x", cubes3d [i].transform.localScale.x + scale_amount);
							ht.Add ("time", 0.1f);
							ht.Add ("easetype", iTween.EaseType.linear);
							iTween.ScaleTo (cubes3d [i], ht); 
						}
					Debug.Log ("flick başladı!!!");
					// detected_bottom is the run's lowest row: with detected_top 6 and
					// color_number 3 it is 4, and each loop walks rows 4 to 6.
					detected_bottom = detected_top - color_number + 1;
					// material2 keeps the lowest matched cube's material. The six passes, 0.06 s
					// apart, alternate the run between material1 and material2 and end on
					// material2.
					material2 = rend [detected_bottom].material;
					gemsounds[detected_color-1].Play();
					for (int i = stack_bottom+1; i <= color_number; i++) {
						rend[detected_bottom].material = material1;
						detected_bottom = detected_bottom + 1;
					}
					yield return new WaitForSeconds (0.06f);
					detected_bottom = detected_top - color_number + 1;
					for (int i = stack_bottom+1; i <= color_number; i++) {
						rend[detected_bottom].material = material2;
						detected_bottom = detected_bottom + 1;
					}
					yield return new WaitForSeconds (0.06f);
					detected_bottom = detected_top - color_number + 1;
					for (int i = 1; i <= color_number; i++) {
						rend[detected_bottom].material = material1;
						detected_bottom = detected_bottom + 1;
					}
					yield return new WaitForSeconds (0.06f);
					detected_bottom = detected_top - color_number + 1;
					for (int i = stack_bottom+1; i <= color_number; i++) {
						rend[detected_bottom].material = material2;
						detected_bottom = detected_bottom + 1;
					}	
					yield return new WaitForSeconds (0.06f);
					detected_bottom = detected_top - color_number + 1;
					for (int i = stack_bottom+1; i <= color_number; i++) {
						rend[detected_bottom].material = material1;
						detected_bottom = detected_bottom + 1;
					}
					yield return new WaitForSeconds (0.06f);
					detected_bottom = detected_top - color_number + 1;
					for (int i = stack_bottom+1; i <= color_number; i++) {
						rend[detected_bottom].material = material2;
						detected_bottom = detected_bottom + 1;
					}
					yield return new WaitForSeconds (0.06f);
					Debug.Log ("deletecube cagrılıyor");
					delete_cube ();
				}
			
		}


		/// <summary>
		/// Tweens every stacked row back to x and z 0 and rotation (0, 35, 0), the angle each cube
		/// is spawned with, in 0.15 s; the sliding cube is not included.
		/// </summary>
		public void correct_tower(){
			Debug.Log ("kule düzeldi!!!");
			for (int i = stack_bottom; i < stack_size + 1; i++) {
				ht = new Hashtable();
				ht.Add("id", "jumper");
				ht.Add("z", 0);
				ht.Add("x", 0);
				ht.Add ("time", 0.15f);
				ht.Add("easetype",iTween.EaseType.linear);
				iTween.MoveTo(cubes3d[i], ht); 

				ht = new Hashtable();
				ht.Add("id2", "jumper2");
				ht.Add("z", 0);
				ht.Add("x", 0);
				ht.Add ("y", 35);
				ht.Add ("time", 0.15f);
				ht.Add("easetype",iTween.EaseType.linear);
				iTween.RotateTo(cubes3d[i], ht); 

			}
		}

		/// <summary>
		/// Repeats flick's widening of the top three cubes on its own, after a 0.25 s delay.
		/// </summary>
		IEnumerator locker(){
			yield return new WaitForSeconds(0.25f);

			CUBEVALUES cv = cubes3d [stack_size - 3].GetComponent<CUBEVALUES> ();
			if (cv.cubecolor < 0) {
				scale_amount = scale_amount + scale_amount_starter;
			} else {
				scale_amount = scale_amount_starter;
			}

			for (int i = stack_size -2; i < stack_size+1; i++) {
				
				ht = new Hashtable();
				ht.Add("id3","jumper3");
				ht.Add("z", cubes3d[i].transform.localScale.z+scale_amount);
				ht.Add("x", cubes3d[i].transform.localScale.x+scale_amount);
				ht.Add("time", 0.1f);
				ht.Add("easetype",iTween.EaseType.linear);
				iTween.ScaleTo(cubes3d[i], ht); 

			}

			yield return new WaitForSeconds(0.8f);
		}

		/// <summary>
		/// Ends the +1 animation, which delete_cube schedules 2.5 s after starting it.
		/// </summary>
		public void finishbonus(){
			myanimatorBONUS.SetTrigger("end");
		}

		public void delete_cube(){
			iTween.Stop ();
			Debug.Log ("deletecube e girdik");
			detected_bottom = detected_top - color_number + 1;

			if (!is_gameover){
				// A match scores one point whether three or four cubes matched; highscore changes
				// only in memory here.
				score = score + 1;
				bonusText.text = "+1";
				myanimatorBONUS.SetTrigger ("play");
				Invoke ("finishbonus",2.5f);
				scoreText.text = score.ToString () + "X";
				endscoreText.text = score.ToString ();

				if (score > highscore) {
					highscore = score;
					highscoreText.text = "BEST " + highscore.ToString ();
				}

			}

			// The array keeps camstatic+1 stacked cubes. With stack_size 9 and camstatic 8, cube 0
			// loses its Rigidbody and stays put, and cubes 1 to 9 shift down to indices 0 to 8
			// with their rownum renumbered.
			for (int i = 0; i < stack_size - camstatic; i++) {
				Rigidbody rd = cubes3d [i].GetComponent<Rigidbody> ();
				Destroy (rd);
			}

			int cont = 0;
			for (int i = stack_size - camstatic; i < stack_size + 1; i++) {
				CUBEVALUES moved_cube = cubes3d [i].GetComponent<CUBEVALUES> ();
				moved_cube.rownum = cont;
				cubes3d [cont] = cubes3d [i];
				cont++;
			}

			stack_size = camstatic;
			// The top three rows get cubecolor -i (-6, -7 and -8 when camstatic is 8); these
			// values differ from each other and from the 1–4 given to new cubes. topcolor ends as
			// the top cube's previous color index, which the slide steps then avoid. If that cube
			// was already marked, topcolor is negative and excludes nothing.
			for (int i = stack_size - 2; i < stack_size + 1; i++) {
				CUBEVALUES moved_cube = cubes3d [i].GetComponent<CUBEVALUES> ();
				topcolor = moved_cube.cubecolor - 1;
				moved_cube.cubecolor = -i;
			}

			// create_cube2 clears is_deleting, so spawning the next cube here reopens input.
			if (!is_gameover) {
				in_tabbed = false;
				in_check = false;
				is_flick = false;
				create_cube2 ();
			}

			StartCoroutine("time_counter");
		Debug.Log ("yeniler eklendi!!!");

		}

		/// <summary>
		/// Scans the stack bottom-up for the first run of three equal cubecolor values and extends
		/// it to four when the next row also matches.
		/// </summary>
		public void addnewcubetostack(){
			int lastcolor = -1;
			detected_top = -1;
			color_number=0;

			for (int i = stack_bottom; i < stack_size + 1; i++) {
				rend[i] = cubes3d[i].GetComponent<Renderer>();
				cubev[i] = cubes3d[i].GetComponent<CUBEVALUES>();
			}

			for (int i = stack_bottom; i < stack_size + 1; i++) {
				Debug.Log ("sıre"+i+"  renk: "+cubev[i].cubecolor);
				// Colors 2,1,3,3,3,4 reach a count of 3 at row 4; row 5 differs, so detected_top
				// is 4 and color_number is 3. A fourth 3 at row 5 gives detected_top 5 and
				// color_number 4, and a longer run still counts as four.
				if (lastcolor==cubev[i].cubecolor){
					color_number	= color_number + 1;
				}else{
					lastcolor = cubev[i].cubecolor;
					color_number = 1;
				}

				if (color_number == 3) {
					if ((i + 1 < stack_size + 1)) {
						if (lastcolor == cubev [i + 1].cubecolor) {
							color_number = color_number + 1;
							is_detected = true;
							is_deleting = true;
							detected_top = i+1;
							break;
						} else {
							is_detected = true;
							is_deleting = true;
							detected_top = i;
							break;
						}
					} else {
						is_detected = true;
						is_deleting = true;
						detected_top = i;
						break;
					}
				} 
			}

				// A match hands off to flick with is_flick set, which keeps clicks out during the
				// flash.
				if (is_detected) {
					is_detected = false;

					detected_color = lastcolor;

					is_flick = true;

					Debug.Log ("color_number: " + color_number + " detected_top: " +detected_top);

					StopCoroutine ("time_counter");
						StartCoroutine ("flick");	
				}	else {
				// Without a match the array is cut back as in delete_cube, with no scoring or
				// marking, and the floor moves to 1 unit below the new row 0.
				for (int i = 0; i < stack_size - camstatic; i++) {
					Rigidbody rd = cubes3d [i].GetComponent<Rigidbody> ();
					Destroy (rd);
				}

				int cont = 0;
				for (int i = stack_size - camstatic; i < stack_size + 1; i++) {
					CUBEVALUES moved_cube = cubes3d [i].GetComponent<CUBEVALUES> ();
					moved_cube.rownum = cont;
					cubes3d [cont] = cubes3d [i];
					cont++;
				}

				stack_size = camstatic;

				floor.transform.position = new Vector3 (0, cubes3d [0].transform.position.y - 1.0f, 0);
				create_cube2 ();
					Debug.Log ("doğal yoldan oluşacak!!!");
				
			}
		}


	/// <summary>
	/// Reopens input and spawns the next hovering cube at index stack_size+1, starting at x
	/// -slide_amount and height drop_point with gravity off.
	/// </summary>
	public void create_cube2(){
		is_deleting = false;
		Debug.Log("CREATE CUBE!!!");
		mlastcube = -1;
		mprelastcube = -1;

		int cube_id = UnityEngine.Random.Range (0, 4);
		for (; mlastcube == cube_id; cube_id = UnityEngine.Random.Range (0, 4)) {
		}
		mlastcube = cube_id;
		GameObject moved_cube = Instantiate(cubesPrefabs3d[cube_id].gameObject, new Vector3(0,0,0), Quaternion.identity); 
		CUBEVALUES moved_cube_value = moved_cube.GetComponent<CUBEVALUES> ();
		moved_cube_value.rownum = stack_size + 1;

		moved_cube.transform.rotation = Quaternion.Euler(0,35,0);

		Debug.Log("stack tepe y: "+cubes3d[stack_size].transform.position.y);
		if (cubes3d[0].transform.position.y<=1.0f) {
			moved_cube.transform.position = new Vector3 (-slide_amount, drop_point, 0);
		} else {
			moved_cube.transform.position = new Vector3 (-slide_amount, drop_point, 0);
		}
		cubes3d[stack_size+1] = moved_cube;
		Rigidbody rb = moved_cube.GetComponent<Rigidbody>();
		rb.useGravity = false;

		newcube_move = true;
		// move_cubel at once replaces the prefab's material with a chosen color.
		move_cubel ();

	}

	/// <summary>
	/// Picks a color index 0–3 that differs from the last two picks and from topcolor; at most
	/// three of the four are excluded, so the loop always finds one. With last 2, previous 0 and
	/// topcolor 3, only 1 is left. On the first call mlastcube still holds create_cube2's prefab
	/// index, so that index is excluded too. The cube then slides to +slide_amount, and move_cuber
	/// runs after the same slide_speed until newcube_move is cleared.
	/// </summary>
	public void move_cubel(){
		if (newcube_move) {
			Renderer rend1 = cubes3d [stack_size + 1].GetComponent<Renderer> ();
			CUBEVALUES cv = cubes3d [stack_size + 1].GetComponent<CUBEVALUES> ();
			int new_color = UnityEngine.Random.Range (0, 4);
			for (; (mlastcube == new_color) || (mprelastcube == new_color) || (topcolor == new_color); new_color = UnityEngine.Random.Range (0, 4)) {
			}
			mprelastcube = mlastcube;
			mlastcube = new_color;
			rend1.material = materials [new_color];
			// cubecolor stores index+1, so the colors that addnewcubetostack compares run from 1
			// to 4.
			cv.cubecolor = new_color + 1;
			ht = new Hashtable ();
			ht.Add ("id", "left");
			ht.Add ("x", slide_amount);
			ht.Add ("time", slide_speed);
			ht.Add ("easetype", iTween.EaseType.easeInBack);
			iTween.MoveTo (cubes3d [stack_size + 1], ht); 
			Invoke ("move_cuber", slide_speed);
		}
	}

		/// <summary>
		/// Mirrors move_cubel with the same color rule, sliding to -slide_amount and then
		/// scheduling move_cubel.
		/// </summary>
		public void move_cuber(){
		if (newcube_move) {
			Renderer rend1 = cubes3d [stack_size + 1].GetComponent<Renderer> ();
			CUBEVALUES cv = cubes3d [stack_size + 1].GetComponent<CUBEVALUES> ();
			int new_color = UnityEngine.Random.Range (0, 4);
			for (; (mlastcube == new_color) || (mprelastcube == new_color) || (topcolor == new_color); new_color = UnityEngine.Random.Range (0, 4)) {
			}
			mprelastcube = mlastcube;
			mlastcube = new_color;
			rend1.material = materials [new_color];
			cv.cubecolor = new_color + 1;
			ht = new Hashtable ();
			ht.Add ("id", "right");
			ht.Add ("x", -slide_amount);
			ht.Add ("time", slide_speed);
			ht.Add ("easetype", iTween.EaseType.easeInBack);
			iTween.MoveTo (cubes3d [stack_size + 1], ht); 
			Invoke ("move_cubel", slide_speed);
		}
		}

	/// <summary>
	/// Places a cube from Start_Point into cubes3d[stack_size] with start_game's two-back prefab
	/// rule, and plays the top sound 0.6 s later.
	/// </summary>
	public void create_cube() {
		Debug.Log("CREATE CUBE!!!");
		int cube_id = UnityEngine.Random.Range (0, 4);
		for (; lastcube == cube_id || prelastcube == cube_id;cube_id = UnityEngine.Random.Range (0, 4)) {
		}
		prelastcube = lastcube;
		lastcube = cube_id;

		GameObject newCube = Instantiate(cubesPrefabs3d[cube_id].gameObject, new Vector3(0,0,0), Quaternion.identity); 
		newCube.transform.position = Start_Point.transform.position;
		CUBEVALUES myCube = newCube.GetComponent<CUBEVALUES>();
		myCube.rownum = stack_size;
		newCube.transform.rotation = Quaternion.Euler(0,35,0);
		cubes3d[stack_size]=newCube;
		Invoke("topplay", 0.6f);
	}


	private void topplay(){
		top.Play();
	}
	private void bottomplay(){
		bottom.Play();
	}
	private void openingplay(){
		opening.Play();
	}
	private void pointplay(){
		point.Play();
	}

	private void successplay(){
		success.volume = 0.2f;
		success.Play();
	}

	private void cheersplay(){
		cheers.Play();
	}

		/// <summary>
		/// Rebuilds camstatic+1 cubes from row 0 upward, one every 0.01 s, 1 unit apart above
		/// Start_Point. Their x, z and rotation are frozen so they can only fall straight down.
		/// </summary>
		IEnumerator create_cube_after_delete(){
			if (!is_gameover) {
				Debug.Log ("TOP COLOR: " + topcolor);
				lastcube = -1;
				prelastcube = -1;
				int cube_id = lastcube;
				new_base = 0;

				stack_size = camstatic;

				for (int i = 0; i < stack_size +1; i++) {
					while (lastcube == cube_id || prelastcube == cube_id) {
						cube_id = UnityEngine.Random.Range (0, 4);

					}
					prelastcube = lastcube;
					lastcube = cube_id;

					GameObject newCube = Instantiate (cubesPrefabs3d [cube_id].gameObject, new Vector3 (0, 0, 0), Quaternion.identity); 
					newCube.transform.position = new Vector3 (Start_Point.transform.position.x, Start_Point.transform.position.y + i, Start_Point.transform.position.z);
					Rigidbody rd = newCube.GetComponent<Rigidbody> ();
					rd.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;

					CUBEVALUES moved_cube = newCube.GetComponent<CUBEVALUES> ();
					moved_cube.rownum = new_base;
					newCube.transform.rotation = Quaternion.Euler (0, 35, 0);

					cubes3d [new_base] = newCube;
					deleted_stack_size = deleted_stack_size + 1;
					new_base = new_base + 1;

					yield return new WaitForSeconds (0.01f);
				}

				// After 1.1 s the constraints are lifted, baseCube loses its Rigidbody and the
				// floor moves to its height; then the flags are cleared and the next cube spawns.
				yield return new WaitForSeconds (1.1f);
				for (int i = stack_bottom; i < stack_size + 1; i++) {
					Rigidbody rd_all = cubes3d [i].GetComponent<Rigidbody> ();
					rd_all.constraints = RigidbodyConstraints.None;
				}
				Rigidbody rd2 = baseCube.GetComponent<Rigidbody> ();
				Destroy (rd2);
				floor.transform.position = new Vector3 (floor.transform.position.x, baseCube.transform.position.y, floor.transform.position.z);
				in_tabbed = false;
				in_check = false;
				is_flick = false;
				create_cube2 ();
			}
		}
}
