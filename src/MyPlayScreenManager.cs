/*
 * Runs one level of a sliding-block puzzle: it reads the level string held by QuestionManager into
 * two grids, builds tile and block sprites from them, and moves every block one cell per swipe or
 * per hint. Touch input in Update and the hint button both end in a MoveBlocks method. That method
 * updates blockGrid, renames and tweens the block objects, then starts ExecuteVerifyAnswer to
 * count the move and check for a win. A level is won when every tile of type 3 holds a block. A
 * win opens a chain of end-level, end-stage, end-category and end-game dialogs whose callbacks
 * choose what loads next, while the isBusy flag holds off input during a hint or a move check.
 */
using UnityEngine;
using System.Collections;

public class MyPlayScreenManager : MonoBehaviour {
	public MyQuestionManager QuestionManager;
	
	public GameObject Grid_Container;
	public GameObject Grid;
	public GameObject Block_Container;
	public GameObject Tile_Normal;
	public GameObject Tile_Blocked;
	public GameObject Tile_Arrive;
	public GameObject Block;
	
	public GameObject RestartButton;
	public GameObject HintButton;
	
	public GameObject HintDialogBox;
	public GameObject MessageDialogBox;
	public GameObject EndLevelDialogBox;
	public GameObject EndStageDialogBox;
	public GameObject EndCategoryDialogBox;
	public GameObject EndGameDialogBox;
	
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	public UILabel CountLabel;
	public UILabel MinStepsLabel;
	
	public GameObject PlayScreenBottom;
	public GameObject PlayScreenInstruction;
	public UILabel InstructionLabel;
	
	/// <summary>
	/// Which cells hold a block, indexed [col, row] from zero; the MoveBlocks methods keep it in
	/// step with the names of the block objects.
	/// </summary>
	private bool[,] blockGrid;
	/// <summary>
	/// Tile type of each cell, indexed [col, row] from zero: 1 uses Tile_Normal, 2 is a wall no
	/// block can enter, 3 is a target; it does not change during a level.
	/// </summary>
	private int[,] tileGrid;
	/// <summary>
	/// Length in seconds of each block slide tween; ExecuteVerifyAnswer waits the same time before
	/// opening the end-level dialog so the last slide can finish first.
	/// </summary>
	private float secondsAnimationBlock = 0.15f;
	/// <summary>
	/// Clears isBusy when the app resumes, so a hint or check cut short by a pause does not leave
	/// input locked.
	/// </summary>
	public void OnApplicationPause(bool pause)
	  {
		  if(!pause)
		  {
			  isBusy=false;
		  }
	  }
	/// <summary>
	/// Serializes the grids in the same format ShowQuestion parses: rows joined by '|', cells by
	/// ':', each cell its tile digit plus T or F for a block. For example a 2x2 grid with a block
	/// on a target at top left and the rest empty gives "3T:1F|2F:1F".
	/// </summary>
	string CurrentGridStateInString()
	{
		string finalString= string.Empty;
		bool firstRow=true;
		bool firstCol=true;
		
		
			for(int row=1; row<=numRows; row++){
				if(!firstRow)
				{
					finalString = finalString +"|";
				}
				firstCol=true;
				for(int col=1; col<=numCols; col++){
					if(!firstCol)
					{
						finalString = finalString +":";
			
					}
					finalString = finalString + tileGrid[col-1,row-1];
					if(blockGrid[col-1,row-1])
					{
							finalString = finalString + "T";
					}
					else
					{
						finalString = finalString +"F";
					}
					
					firstCol=false;
					
				}
				
				firstRow=false;
				
			}
		
		return finalString;
	}
	/// <summary>
	/// Ignored while busy; otherwise locks input until ExecuteHint, or the move it triggers through
	/// ExecuteVerifyAnswer, clears isBusy.
	/// </summary>
	void HintButtonOnClick(GameObject receivedGO){
		if(isBusy){return;}
		isBusy=true;
		StartCoroutine(ExecuteHint(true));
	}

	/// <summary>
	/// Lets a delegate start ExecuteHint; passing false only clears isBusy.
	/// </summary>
	void ExecuteHintParent (bool execute){
		StartCoroutine(ExecuteHint(execute));
	}
	IEnumerator StartWaitAnimation()
	{
		waitImage.SetActive(true);
		yield return null;
		
	}
	void StopWaitAnimation(){
		waitImage.SetActive(false);
	}
	/// <summary>
	/// Spends one coin for one solver step: with at least one coin it shows the wait image, asks
	/// MySearchAlgorithm for a direction for the current grid string and applies it with the
	/// matching MoveBlocks method. An empty answer shows the NoSolution message and costs nothing;
	/// with no coins it shows NoCoin and offers the coin shop.
	/// </summary>
	IEnumerator ExecuteHint(bool execute){
		if(execute)
		{
			int currentCoin= MyPlayerPrefsManager .loadCoin();
			if(currentCoin>=1)
			{
				yield return StartCoroutine(StartWaitAnimation());
				// Waiting for the frame end lets the wait image be drawn before the search runs on
				// this frame.
				yield return new WaitForEndOfFrame();
				string hintOrientation = SearchManager.GetComponent<MySearchAlgorithm>().Search(CurrentGridStateInString());
				yield return hintOrientation;
				StopWaitAnimation();
				if(hintOrientation.ToUpper().Equals(System.String.Empty))
				{
					MyMessageDialogBoxManager dialogbox = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
					dialogbox.MessageText = Localization.Get("NoSolution");
					UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
					isBusy=false;
				}
				else
				{
					if(hintOrientation.ToUpper().Equals("UP"))
					{	
						
						MoveBlocksUp();
						
					}
					else if(hintOrientation.ToUpper().Equals("DOWN"))
					{	
						
						MoveBlocksDown();
						
					}
					else if(hintOrientation.ToUpper().Equals("RIGHT"))
					{
						
						MoveBlocksRight();
						
					}
					else if(hintOrientation.ToUpper().Equals("LEFT"))
					{
						
						MoveBlocksLeft();
						
					}
					
					// The coin is taken only after a direction comes back; isBusy is cleared by
					// the move's ExecuteVerifyAnswer.
					MyPlayerPrefsManager.saveCoin(currentCoin-1);
					RefreshCoinText();
				}
				
			}
			else
			{
				MyMessageDialogBoxManager dialogbox = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
				dialogbox.MessageText = Localization.Get("NoCoin");
				dialogbox.dialogBoxDelegate = ShowCoinShop;
				UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
				isBusy=false;
			}
			
			
			
			
		}
		else
		{
			isBusy=false;
		}
	}
	/// <summary>
	/// Button handlers are attached once here, while OnEnable rebuilds the level each time the
	/// screen is shown.
	/// </summary>
	void Awake () {
		UIEventListener.Get(RestartButton).onClick = RestartButtonOnClick;
		UIEventListener.Get(HintButton).onClick = HintButtonOnClick;
	}
	void OnEnable()
	{
		StartLevel();
	}
	/// <summary>
	/// Rebuilds the current question from QuestionManager without reloading it from PlayerPrefs;
	/// ShowQuestion also resets the move count to zero.
	/// </summary>
	private void RestartButtonOnClick(GameObject receivedGO){
		if(isBusy){return;}
		StartCoroutine(ShowQuestion());
		StartCoroutine(ShowQuestionAnimation());	
	}
	
	private void StartLevel()
	{
		isBusy=false;
		LoadQuestionManagerFromDB();
		RefreshCategoryText();
		RefreshLevelText();
		RefreshCoinText();
		StartCoroutine(ShowQuestion());
		StartCoroutine(ShowQuestionAnimation());	
	}
	
	
	/// <summary>
	/// The PlayerPrefs readers return 1 for unset values, so a first run starts at category 1,
	/// stage 1, level 1; the choice is also recorded as the last played level.
	/// </summary>
	private void LoadQuestionManagerFromDB()
	{
		int category_number = MyPlayerPrefsManager.loadCategoryToPlay();
		int stage_number = MyPlayerPrefsManager.loadStageToPlay();
		int level_number = MyPlayerPrefsManager.loadLevelToPlay();
		MyDatabaseManager.SaveLastPlayLevelToDB(category_number, stage_number, level_number);
		QuestionManager.loadQuestion(category_number, stage_number, level_number);	
	}
	/// <summary>
	/// Only "T" or "t" mean a block; any other character, such as "F", means an empty cell.
	/// </summary>
	bool IsTrue(string str)
	{
		if(str.Equals("T") || str.Equals ("t"))
		{
			return true;
		}
		return false;
	}
	public GameObject SearchManager;
	
	public GameObject waitImage;
	/// <summary>
	/// Parses QuestionManager.question into the grids, then rebuilds the tile and block objects and
	/// resets the counters. Each cell is two characters: a tile digit, then T or F.
	/// </summary>
	private IEnumerator ShowQuestion()
	{
		
		string levelTiles = QuestionManager.question;
		numCols = 	QuestionManager.numCols;
		numRows = 	QuestionManager.numRows;
		
		
		// Example: "1F:3F|1T:2F" with 2 columns and 2 rows gives rows "1F:3F" and "1T:2F"; cell
		// "1T" is tile 1 with a block on it.
		string []rows = levelTiles.Split('|');
				
		
		blockGrid = new bool[numCols,numRows];
		tileGrid = new int[numCols,numRows];	

		for (int i =0; i < numRows; i++) {
			string []cols = rows[i].Split(':');
			
			for(int j =0; j< numCols; j++)
			{
				tileGrid[j,i] = int.Parse(cols[j].Substring(0,1));	
				blockGrid[j,i] = IsTrue(cols[j].Substring(1,1));
			}
			
		}

		// Converts the screen width into NGUI units for a virtual height of 768. On a 1080x1920
		// portrait screen ratio is 0.4 and the width 432, so with 4 columns each cell is (432 -
		// 86.4) / 4 = 86.4 units, and the container is 370 units square.
		float ratio = 768f / Screen.height;
		float NGUIScreenWidth = Mathf.Ceil(Screen.width*ratio);
		

		float cellWidth = (NGUIScreenWidth - NGUIScreenWidth/5)/numCols;
		float tileWidth = (NGUIScreenWidth - NGUIScreenWidth/5)/numCols;	
	

				
		Grid_Container.GetComponent<UISprite>().width = (int) (NGUIScreenWidth-NGUIScreenWidth/7);
		Grid_Container.GetComponent<UISprite>().height = (int) (NGUIScreenWidth-NGUIScreenWidth/7);
		
		
		
		// Destroy only takes effect later in the frame, so the wait below keeps old tiles and
		// blocks from being found by name next to the new ones.
		foreach(Transform child in Grid.transform) {
			Destroy(child.gameObject);
		}
		Grid.GetComponent<UIGrid>().Reposition();

		foreach(Transform child in Block_Container.transform) {
			Destroy(child.gameObject);
		}
		
		yield return new WaitForEndOfFrame();

		// Tiles are added row by row, left to right, so with maxPerLine set to numCols the grid
		// lays them out in reading order. Each is named tile{col}:{row} with 1-based numbers, the
		// name the move methods look up.
		for(int row =1; row <= numRows; row++)
		{
			for(int col =1; col <= numCols; col++)
			{
				GameObject newObject = null;
				switch(tileGrid[col-1, row-1])
				{
				case 1:
					newObject = NGUITools.AddChild( Grid, Tile_Normal );
					break;
				case 2:
					newObject = NGUITools.AddChild( Grid, Tile_Blocked );
					break;
				case 3:
					newObject = NGUITools.AddChild( Grid, Tile_Arrive );
					break;
				}
				
			    newObject.name = "tile"+ col.ToString()+":"+row.ToString();	
				newObject.GetComponent<UISprite>().height = (int) (tileWidth);
				newObject.GetComponent<UISprite>().width = (int) (tileWidth);				
			}

		}
		Grid.GetComponent<UIGrid>().cellWidth = cellWidth;
		Grid.GetComponent<UIGrid>().cellHeight = cellWidth;
		Grid.GetComponent<UIGrid>().maxPerLine =numCols;
		Grid.GetComponent<UIGrid>().Reposition();
			
	
		// Blocks copy the local position of their tile, so they are placed only after the grid has
		// repositioned the tiles.
		yield return new WaitForEndOfFrame();
		
		for(int row =1; row <= numRows; row++)
		{
			for(int col =1; col <=numCols; col++)
			{
				GameObject newObject=null;
				if(blockGrid[col-1, row-1])
				{
					// Blocks live in their own container so they can slide over the tiles; a block
					// that starts on a type 3 tile is marked Arrived.
					newObject = NGUITools.AddChild( Block_Container, Block );
					newObject.name = "block"+(col).ToString()+":"+row.ToString();
					
					UISprite[] BlockSprites = newObject.GetComponentsInChildren<UISprite>();
					foreach(UISprite OneSprite in BlockSprites)
					{
						OneSprite.height = (int)(tileWidth);
						OneSprite.width = (int)(tileWidth);
					}

					if(tileGrid[col-1, row-1] ==3)
					{
						newObject.GetComponent<MyBlockManager>().Arrived = true;
					}
					else
					{
						newObject.GetComponent<MyBlockManager>().Arrived = false;
					}
					
					string tileToSearch = "tile"+col.ToString()+":"+row.ToString();
					GameObject childGO = Grid.transform.FindChild(tileToSearch).gameObject;
					newObject.transform.localPosition = childGO.transform.localPosition;
				}
			}
		}
		
		yield return new WaitForEndOfFrame();
		QuestionManager.count=0;
		CountLabel.text = QuestionManager.count.ToString();
		MinStepsLabel.text = QuestionManager.min_steps.ToString();
		PlayScreenBottom.SetActive(true);
		PlayScreenInstruction.SetActive(false);
		// The first three levels of category 1, stage 1 replace the bottom bar with a localized
		// instruction text.
		if(QuestionManager.category == 1 && QuestionManager.stage == 1)
		{
			if(QuestionManager.level == 1)
			{
				PlayScreenBottom.SetActive(false);
				PlayScreenInstruction.SetActive(true);
				InstructionLabel.text = Localization.Get("Instruction1");
				
			}
			else if(QuestionManager.level == 2)
			{
				PlayScreenBottom.SetActive(false);
				PlayScreenInstruction.SetActive(true);
				InstructionLabel.text = Localization.Get("Instruction2");
				
			}
			else if(QuestionManager.level == 3)
			{
				PlayScreenBottom.SetActive(false);
				PlayScreenInstruction.SetActive(true);
				InstructionLabel.text = Localization.Get("Instruction3");
				
			}
			else
			{
				PlayScreenBottom.SetActive(true);
				PlayScreenInstruction.SetActive(false);
			}
		}
		
	}
	
	
	
	
	/// <summary>
	/// Sets the grid container fully transparent at once, then fades it to opaque over half a
	/// second.
	/// </summary>
	private IEnumerator ShowQuestionAnimation()
	{
		TweenAlpha animation = TweenAlpha.Begin(Grid_Container,0,0);
		animation.style = UITweener.Style.Once;
		animation.Play(true);


		animation = TweenAlpha.Begin(Grid_Container,0.5f,1);
		animation.style = UITweener.Style.Once;
		animation.Play(true);

		yield return new WaitForSeconds(0.5f);
		yield return new WaitForEndOfFrame();
		
	}
	Vector2 fp; // first finger position
	Vector2 lp; // last finger position
	/// <summary>
	/// Turns a finished touch into one swipe: the axis with the larger movement wins, and that
	/// movement must exceed 80 pixels. For example a touch from (100,100) to (10,130) moves 90 left
	/// and 30 up, so it is a left swipe; screen y grows upward, so a rise in y is an up swipe.
	/// </summary>
	void Update () {
		if(isBusy){return;}
		
		foreach(Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				// Record initial touch position.
				fp =touch.position;
				lp =touch.position;
			}
			if (touch.phase == TouchPhase.Moved) {
				// Record the position of the touch.
				lp =touch.position;   
			}
			if (touch.phase == TouchPhase.Ended) {
				// Compare the vertical and horizontal distance.
				if(Mathf.Abs(fp.x-lp.x) > Mathf.Abs(fp.y-lp.y) ) {
					if(fp.x-lp.x>80){  // Left swipe
						MoveBlocksLeft();
					}
					else if(fp.x-lp.x<-80){	// Right swipe.
						MoveBlocksRight();
					}
				}else{ // Vertical swipe detected below.
					if(fp.y-lp.y<-80){ // Up swipe  
						
						MoveBlocksUp();
					}
					else if(fp.y-lp.y>80){	// Down swipe
						MoveBlocksDown();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shifts each block one cell left unless the target holds a block or is a type 2 tile.
	/// Scanning left to right lets a row of touching blocks advance together: with blocks in
	/// columns 2 and 3 and column 1 empty, the first moves to 1 and the second then moves into the
	/// freed column 2. Each moved object is renamed to its new cell so later lookups find it.
	/// </summary>
	private void MoveBlocksLeft()
	{
		bool ifMove=false;
		for(int row=1; row<=numRows; row++){
			for(int col=2; col <=numCols; col++){
				if(blockGrid[col-1,row-1])
				{
					if(blockGrid[col-2,row-1]){continue;}
					if(tileGrid[col-2,row-1] == 2){continue;}
					
					
					string tileToSearch = "tile"+(col-1).ToString()+":"+row.ToString();
					GameObject targetTile = Grid.transform.FindChild(tileToSearch).gameObject;
					
					string blockToSearch = "block"+(col).ToString()+":"+row.ToString();
					GameObject blockToMove = Block_Container.transform.FindChild(blockToSearch).gameObject;
					blockToMove.name = "block"+(col-1).ToString()+":"+row.ToString();
					blockGrid[col-2,row-1]= true;
					blockGrid[col-1,row-1] = false;
					
					
					
					TweenPosition.Begin(blockToMove,secondsAnimationBlock,targetTile.transform.localPosition);
					if(tileGrid[col-2,row-1] == 3)
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = true;
					}
					else
					{
						
						blockToMove.GetComponent<MyBlockManager>().Arrived = false;
					}
					ifMove=true;
				}
				
			}
			
		}
		// A swipe that moves nothing cancels the increment in ExecuteVerifyAnswer, so the count
		// stays the same.
		if(!ifMove)
		{
			QuestionManager.count--;
		}
		else{
			
			
			UnityEngine.GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundSlide();
		}

		StartCoroutine(ExecuteVerifyAnswer());
	}
	/// <summary>
	/// Same rule as MoveBlocksLeft, moving toward row 1; rows are scanned from row 2 onward in each
	/// column so stacked blocks follow one another, one row each.
	/// </summary>
	private void MoveBlocksUp()
	{
		bool ifMove=false;
		for(int col=1; col<=numCols; col++){
			for(int row=2; row <=numRows; row++){
				if(blockGrid[col-1,row-1])
				{
					if(blockGrid[col-1,row-2]){continue;}
					if(tileGrid[col-1,row-2] == 2){continue;}
					
					
					string tileToSearch = "tile"+col.ToString()+":"+(row-1).ToString();
					GameObject targetTile = Grid.transform.FindChild(tileToSearch).gameObject;
					
					string blockToSearch = "block"+col.ToString()+":"+(row).ToString();
					GameObject blockToMove = Block_Container.transform.FindChild(blockToSearch).gameObject;
					blockToMove.name = "block"+(col).ToString()+":"+(row-1).ToString();
					blockGrid[col-1,row-2]= true;
					blockGrid[col-1,row-1] = false;
					
					TweenPosition.Begin(blockToMove,secondsAnimationBlock,targetTile.transform.localPosition);
					if(tileGrid[col-1,row-2] == 3)
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = true;
					}
					else
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = false;
					}
					ifMove=true;
				}
				
			}
			
		}
		if(!ifMove)
		{
			QuestionManager.count--;
		}
		else{
			
			
			UnityEngine.GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundSlide();
		}
		
		
		StartCoroutine(ExecuteVerifyAnswer());
	}
	/// <summary>
	/// Mirror of MoveBlocksLeft: columns are scanned from right to left so the block nearest the
	/// right edge moves first and frees room for the one behind it.
	/// </summary>
	private void MoveBlocksRight()
	{
		bool ifMove=false;
		for(int row=1; row<=numRows; row++){
			for(int col=numCols-1; col >=1; col--){
				if(blockGrid[col-1,row-1])
				{
					if(blockGrid[col,row-1]){continue;}
					if(tileGrid[col,row-1] == 2){continue;}
					
					
					string tileToSearch = "tile"+(col+1).ToString()+":"+row.ToString();
					GameObject targetTile = Grid.transform.FindChild(tileToSearch).gameObject;
					
					string blockToSearch = "block"+(col).ToString()+":"+row.ToString();
					GameObject blockToMove = Block_Container.transform.FindChild(blockToSearch).gameObject;
					blockToMove.name = "block"+(col+1).ToString()+":"+row.ToString();
					blockGrid[col,row-1]= true;
					blockGrid[col-1,row-1] = false;
					
					
					
					
					TweenPosition.Begin(blockToMove,secondsAnimationBlock,targetTile.transform.localPosition);
					if(tileGrid[col,row-1] == 3)
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = true;
					}
					else
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = false;
					}
					ifMove=true;
				}
				
			}
			
		}
		if(!ifMove)
		{
			QuestionManager.count--;
		}
		else
		{
			
			UnityEngine.GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundSlide();
		}
		StartCoroutine(ExecuteVerifyAnswer());
	}
	/// <summary>
	/// Mirror of MoveBlocksUp: rows are scanned from the last row back, so the block nearest that
	/// edge moves first and the ones behind can follow into the freed cells.
	/// </summary>
	private void MoveBlocksDown()
	{
		bool ifMove=false;
		for(int col=1; col<=numCols; col++){
			for(int row=numRows-1; row >=1; row--){
				if(blockGrid[col-1,row-1])
				{
					if(blockGrid[col-1,row]){continue;}
					if(tileGrid[col-1,row] == 2){continue;}
					
					
					string tileToSearch = "tile"+col.ToString()+":"+(row+1).ToString();
					GameObject targetTile = Grid.transform.FindChild(tileToSearch).gameObject;
					
					string blockToSearch = "block"+(col).ToString()+":"+row.ToString();
					GameObject blockToMove = Block_Container.transform.FindChild(blockToSearch).gameObject;
					blockToMove.name = "block"+(col).ToString()+":"+(row+1).ToString();
					blockGrid[col-1,row]= true;
					blockGrid[col-1,row-1] = false;
					
					
					TweenPosition.Begin(blockToMove,secondsAnimationBlock,targetTile.transform.localPosition);
					
					if(tileGrid[col-1,row] == 3)
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = true;
					}
					else
					{
						blockToMove.GetComponent<MyBlockManager>().Arrived = false;
					}
					ifMove=true;
				}
				
			}
			
		}
		
		if(!ifMove)
		{
			QuestionManager.count--;
		}
		else
		{
			
			
			UnityEngine.GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundSlide();
		}
		
		StartCoroutine(ExecuteVerifyAnswer());
	}
	
	/// <summary>
	/// Set while a hint runs and cleared when a move check ends; Update and both buttons ignore
	/// input while it is true.
	/// </summary>
	bool isBusy;
	/// <summary>
	/// Counts the move and, if every target is covered, waits for the slide to finish before
	/// opening the end-level dialog; it always ends by clearing isBusy.
	/// </summary>
	private IEnumerator ExecuteVerifyAnswer()
	{
		QuestionManager.count++;
		CountLabel.text = QuestionManager.count.ToString();
		
		if(VerifyAnswer())
		{
			yield return new WaitForSeconds(secondsAnimationBlock);
			ShowEndLevelDialogBox();
		}
		
		isBusy=false;
		
	}
	
	/// <summary>
	/// A level with no type 3 tile counts as solved at once.
	/// </summary>
	private bool VerifyAnswer()
	{
		for(int row=1; row<=numRows; row++){
			for(int col=1; col<=numCols; col++){
				if(tileGrid[col-1, row-1] == 3)
				{
					if(!blockGrid[col-1, row-1]){
							return false;
					}
				}
				
			}
		}
		
		return true;
	}

	private void ShowEndLevelDialogBox()
	{
		MyEndLevelDialogBoxManager dialogbox = EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>();
		dialogbox.dialogBoxDelegate = SelectNextLevel;
		UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndLevelDialogBox);
	}
	/// <summary>
	/// Runs when the end-level dialog closes. If all levels of the stage are solved and the stage
	/// is not yet recorded as solved, the end-stage dialog opens; after the last level the screen
	/// goes back; otherwise the next level is saved and started. saveLevelToPlay must come before
	/// StartLevel, which reads the level from PlayerPrefs.
	/// </summary>
	private void SelectNextLevel()
	{

		int number_of_levels =MyDatabaseManager.LoadNumberOfLevelsFromDB(QuestionManager.category, QuestionManager.stage);

		int number_of_solved_level = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(QuestionManager.category, QuestionManager.stage);

		if(number_of_solved_level >= number_of_levels && !QuestionManager.VerifyIfSolvedStageFromDB())
		{
			 
			MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage,1);
			ShowEndStageDialogBox();
			return;
		}
		if(number_of_levels <= QuestionManager.level)
		{
			MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage,1);
			UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		}
		else
		{
			
			MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage,QuestionManager.level+1);
			MyPlayerPrefsManager.saveLevelToPlay(QuestionManager.level+1);
			StartLevel();
		}
	}
	private void ShowEndStageDialogBox()
	{
		MyEndStageDialogBoxManager dialogbox = EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>();
		dialogbox.dialogBoxDelegate = SelectNextStage;
		UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndStageDialogBox);
	}
	
	/// <summary>
	/// The same check one step up: a newly completed category opens the end-category dialog,
	/// otherwise the stage chooser opens.
	/// </summary>
	private void SelectNextStage()
	{
		int number_of_stages =MyDatabaseManager.LoadNumberOfStagesFromDB(QuestionManager.category);
		int number_of_solved_stages = MyDatabaseManager.GetNumberOfSolvedStagesFromDB(QuestionManager.category);
		if(number_of_solved_stages >= number_of_stages && !QuestionManager.VerifyIfSolvedCategoryFromDB())
		{
			ShowEndCategoryDialogBox();
			return;
		}
		else
		{
			
			UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
		}
	}

	private void ShowEndCategoryDialogBox()
	{
		MyEndCategoryDialogBoxManager dialogbox = EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>();
		dialogbox.dialogBoxDelegate = SelectNextCategory;
		UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndCategoryDialogBox);
	}
	
	/// <summary>
	/// A newly completed game opens the end-game dialog; otherwise the category chooser opens.
	/// </summary>
	private void SelectNextCategory()
	{
		int number_of_categories = MyDatabaseManager.LoadNumberOfCategoriesFromDB();
		int number_of_solved_categories = MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB();
		if(number_of_solved_categories >= number_of_categories && !QuestionManager.VerifyIfSolvedGameFromDB())
		{
			ShowEndGameDialogBox();
			return;
		}
		else
		{
			
			UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
		}
	}
	
	private void ShowEndGameDialogBox()
	{
		MyEndGameDialogBoxManager dialogbox = EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>();
		dialogbox.dialogBoxDelegate = SelectNextGame;
		UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndGameDialogBox);
	}
	
	private void SelectNextGame()
	{
		UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.StartScreen);
	}
	
	/// <summary>
	/// Callback for the no-coin message dialog.
	/// </summary>
	private void ShowCoinShop()
	{
		UnityEngine.GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
	/// <summary>
	/// Grid size taken from QuestionManager in ShowQuestion; the grid loops count rows and columns
	/// from 1 up to these.
	/// </summary>
	private int numCols;
	private int numRows;
	
	private void RefreshCategoryText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		
	}
	/// <summary>
	/// Shows the level as category-stage-level, for example "Level: 1-2-3", read from PlayerPrefs
	/// rather than from QuestionManager.
	/// </summary>
	private void RefreshLevelText()
	{
		LevelLabel.text =  Localization.Get("Level") +": "+ MyPlayerPrefsManager.loadCategoryToPlay() +"-"+MyPlayerPrefsManager.loadStageToPlay() +"-"+ MyPlayerPrefsManager.loadLevelToPlay() ;
	}
	private void RefreshCoinText()
	{
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString(); 
	}
}
