/*
 * Solves a block-sliding grid by breadth-first search and returns the first move of a shortest
 * solution. Search parses the grid text into tileGrid, which holds fixed tile values, and
 * blockGrid, which marks where blocks are. It then explores states built by the four
 * CreateGameState methods and keeps each distinct state once. Every state is a fresh bool array
 * indexed [column, row]. The helpers read numCols and numRows as set by Search, so they must only
 * run after it. Once a state is solved, the parent chain is walked back to the start to pick out
 * the first move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MySearchAlgorithm : MonoBehaviour
{
	public int[,] tileGrid;
	public bool[,] blockGrid;
	
	/// <summary>
	/// Only "T" or "t" mean a block is present; any other character leaves the cell empty.
	/// </summary>
	bool IsTrue (string str)
	{
		if(str.Equals("T") || str.Equals("t"))
			return true;
		return false;
	}
	
	int numRows;
	int numCols;

	//Convert string in matrix
	public string question;

	public GameObject SearchButon;
	
	/// <summary>
	/// Returns "left", "right", "up" or "down". It returns an empty string both when the start is
	/// already solved and when no reachable state is solved.
	/// </summary>
	public string Search(string grid)
	{
	    System.GC.Collect();

		question = grid;
       	// Rows are separated by '|' and cells by ':', and each cell is a tile digit followed by a
       	// block flag. Example: "3F:0T|0F:2F" gives 2 columns and 2 rows, with tileGrid[0,0]=3,
       	// tileGrid[1,1]=2 and one block at [1,0]. Moving left puts that block on [0,0], so Search
       	// returns "left".
       	string[] linePath = question.Split('|');
       	string[] rowPath = linePath[0].Split(':');
       	
		numCols = rowPath.Length;
       	numRows = linePath.Length;
       	
       	blockGrid = new bool[numCols,numRows];
		tileGrid = new int[numCols,numRows];

       	for(int i = 0; i < numRows; i++)
       	{
       		string[] columnPath = linePath[i].Split(':');
       		
       		for(int j = 0; j < numCols; j++)
       		{
       			// Each row needs at least numCols cells of at least two characters, or the
       			// indexing or Substring throws, and the tile character must parse as an integer.
       			tileGrid[j, i] = int.Parse(columnPath[j].Substring(0,1));
            	blockGrid[j, i] = IsTrue(columnPath[j].Substring(1,1));
       		}
       	}
       	
       	Queue<bool[,]> queue = new Queue<bool[,]>();
		Queue<int> queueIndex = new Queue<int>();
		
		// Four parallel lists hold one entry per discovered state, in discovery order: the state,
		// its parent's id, its own id and the move that produced it. Ids come from newIndex, so an
		// entry's id equals its position in the lists.
		List<bool[,]> Visitado = new List<bool[,]>();
		List<int> parentList = new List<int>();
		List<int> idList = new List<int>();
		List<string> moveList = new List<string>();
  
		queue.Clear();
  		queueIndex.Clear();
  		Visitado.Clear();
  		idList.Clear();
  		moveList.Clear();

		int newIndex = 0;
		// parent counts the states expanded so far. The queue is first-in first-out and ids are
		// sequential, so parent equals popIndex of the state being expanded, and each child
		// records the correct parent id.
		int parent = 0;
		int popIndex = 0;

		// The root gets id 0, records itself as parent and has an empty move.
		queue.Enqueue(blockGrid);
		queueIndex.Enqueue(newIndex);
		Visitado.Add(blockGrid);
		parentList.Add(parent);
		idList.Add(newIndex);
		moveList.Add(string.Empty);
		newIndex++;

  		while (queue.Count > 0)
  		{
  			bool[,] state = queue.Dequeue();
            popIndex = queueIndex.Dequeue();
			if (Solved(state, tileGrid))
			{
				// Entries are popped from the end until the solved state's own entry is reached.
				// This leaves moveToReturn as the move into the solved state and parentToReturn as
				// its parent.
				string moveToReturn = string.Empty;
				int parentToReturn = parentList[parentList.Count - 1];
				moveToReturn = moveList[moveList.Count - 1];
				int id = idList[idList.Count - 1];
				Visitado.RemoveAt(Visitado.Count - 1);
				moveList.RemoveAt(moveList.Count - 1);
				parentList.RemoveAt(parentList.Count - 1);
				idList.RemoveAt(idList.Count - 1);
				while (popIndex != id)
				{
					parentToReturn = parentList[parentList.Count - 1];
					moveToReturn = moveList[moveList.Count - 1];
					id = idList[idList.Count - 1];
					Visitado.RemoveAt(Visitado.Count - 1);
					moveList.RemoveAt(moveList.Count - 1);
					parentList.RemoveAt(parentList.Count - 1);
					idList.RemoveAt(idList.Count - 1);
				}
				// Walking the remaining entries backwards, each time the tracked parent is met,
				// its move and parent replace the tracked ones; at id 0, moveToReturn is the move
				// leaving the root. Example: root 0 expands to 1 (left) and 2 (right), 1 expands
				// to 3 and 4, and 4 is solved. The tracked parent starts at 1, entry 1 sets parent
				// 0 and move "left", and entry 0 returns "left".
				while (Visitado.Count > 0)
				{
					string move = moveList[moveList.Count - 1];
					int parentOfNode = parentList[parentList.Count - 1];
					int currentNode = idList[idList.Count - 1];
					Visitado.RemoveAt(Visitado.Count - 1);
					moveList.RemoveAt(moveList.Count - 1);
					parentList.RemoveAt(parentList.Count - 1);
					idList.RemoveAt(idList.Count - 1);

					if (currentNode == 0)
						return moveToReturn;

					if (currentNode == parentToReturn)
					{
						parentToReturn = parentOfNode;
						moveToReturn = move;
					}
				}

				// Reached when the lists empty before id 0 is met, as when the root itself is
				// solved and its empty move is returned.
				return moveToReturn;
			}
			else
			{
				// A move that changes nothing reproduces an already visited state and is dropped
				// by this check, as is any state already queued.
				bool[,] playfield = CreateGameStateLeft(state, tileGrid);
				if (!ExistInList(Visitado, playfield))
				{
					Visitado.Add(playfield);
					queue.Enqueue(playfield);
            		queueIndex.Enqueue(newIndex);
					parentList.Add(parent);
					idList.Add(newIndex);
					moveList.Add("left");
					newIndex++;
				}

				playfield = CreateGameStateRight(state, tileGrid);
				if (!ExistInList(Visitado, playfield))
				{
					Visitado.Add(playfield);
					queue.Enqueue(playfield);
            		queueIndex.Enqueue(newIndex);
					parentList.Add(parent);
					idList.Add(newIndex);
					moveList.Add("right");
					newIndex++;
				}
				
				playfield = CreateGameStateUp(state, tileGrid);
				if (!ExistInList(Visitado, playfield))
				{
					Visitado.Add(playfield);
					queue.Enqueue(playfield);
					queueIndex.Enqueue(newIndex);
					parentList.Add(parent);
					idList.Add(newIndex);
					moveList.Add("up");
					newIndex++;
				}
				
				playfield = CreateGameStateDown(state, tileGrid);
				if (!ExistInList(Visitado, playfield))
				{
					Visitado.Add(playfield);
					queue.Enqueue(playfield);
					queueIndex.Enqueue(newIndex);
					parentList.Add(parent);
					idList.Add(newIndex);
					moveList.Add("down");
					newIndex++;
				}
				
				parent++;
			}
  		}
        return string.Empty;
	}
		
    /// <summary>
    /// A linear scan that compares the whole grid against each visited state, so each check costs
    /// more as more states are found.
    /// </summary>
    public bool ExistInList(List<bool[,]> list, bool[,] value)
    {
        foreach(bool[,] game in list)
        {
            if (ContentEquals(game, value))
                return true;
        }
        return false;
    }

    public bool ContentEquals(bool[,] value1, bool[,] value2)
    {
        for (int tj = 1; tj <= numRows; tj++)
        {
            for (int ti = 1; ti <= numCols; ti++)
            {
                if (value1[ti - 1, tj - 1] != value2[ti - 1, tj - 1])
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when every cell with tile value 3 holds a block; with no such cell, any state counts as
    /// solved.
    /// </summary>
    public bool Solved(bool[,] blockGrid, int[,] tileGrid)
    {
        for (int tj = 1; tj <= numRows; tj++)
        {
            for (int ti = 1; ti <= numCols; ti++)
            {
                if (tileGrid[ti - 1, tj - 1] == 3)
                {
                    if (!blockGrid[ti - 1, tj - 1])
                        return false;
                }
            }
        }
        return true;
    }

	public void CopyArray(bool[,] destination, bool[,] source)
	{
		for (int tj = 1; tj <= numRows; tj++)
		{
			for (int ti = 1; ti <= numCols; ti++)
			{
				destination[ti - 1, tj - 1] = source[ti - 1, tj - 1];
			}
		}
	}
	
    /// <summary>
    /// Shifts each block one cell left unless the target cell holds a block or has tile value 2.
    /// Scanning left to right empties each cell before the block to its right is checked, so a row
    /// of touching blocks all move together. No block moves twice in one call.
    /// </summary>
    public bool[,] CreateGameStateLeft(bool[,] blockGrid, int[,] tileGrid)
    {
        bool[,] playfield = new bool[numCols, numRows];
        CopyArray(playfield, blockGrid);
        for (int tj = 1; tj <= numRows; tj++)
        {
            for (int ti = 2; ti <= numCols; ti++)
            {
                if (playfield[ti - 1, tj - 1])
                {
                    if (playfield[ti - 2, tj - 1])
                        continue;
                    if (tileGrid[ti - 2, tj - 1] == 2)
                        continue;
                    playfield[ti - 2, tj - 1] = true;
                    playfield[ti - 1, tj - 1] = false;
                }
            }
        }
        return playfield;
    }

    /// <summary>
    /// Same rule toward row index 0, scanning each column from the lowest row index upward.
    /// </summary>
    public bool[,] CreateGameStateUp(bool[,] blockGrid, int[,] tileGrid)
    {
        bool[,] playfield = new bool[numCols, numRows];
        CopyArray(playfield, blockGrid);
        for (int ti = 1; ti <= numCols; ti++)
        {
            for (int tj = 2; tj <= numRows; tj++)
            {
                if (playfield[ti - 1, tj - 1])
                {
                    if (playfield[ti - 1, tj - 2])
                        continue;
                    if (tileGrid[ti - 1, tj - 2] == 2)
                        continue;
                    playfield[ti - 1, tj - 2] = true;
                    playfield[ti - 1, tj - 1] = false;
                }
            }
        }
        return playfield;
    }
    
    /// <summary>
    /// The rightward version scans from the highest column index down, so chains of touching blocks
    /// move together as in the left move.
    /// </summary>
    public bool[,] CreateGameStateRight(bool[,] blockGrid, int[,] tileGrid)
    {
        bool[,] playfield = new bool[numCols, numRows];
        CopyArray(playfield, blockGrid);
        for (int tj = 1; tj <= numRows; tj++)
        {
            for (int ti = (numCols - 1); ti >= 1; ti--)
            {
                if (playfield[ti - 1, tj - 1])
                {
                    if (playfield[ti, tj - 1])
                        continue;
                    if (tileGrid[ti, tj - 1] == 2)
                        continue;
                    playfield[ti, tj - 1] = true;
                    playfield[ti - 1, tj - 1] = false;
                }
            }
        }
        return playfield;
    }

    /// <summary>
    /// The downward version scans each column from the highest row index back toward 0, for the
    /// same chain behaviour.
    /// </summary>
    public bool[,] CreateGameStateDown(bool[,] blockGrid, int[,] tileGrid)
    {
        bool[,] playfield = new bool[numCols, numRows];
        CopyArray(playfield, blockGrid);
        for (int ti = 1; ti <= numCols; ti++)
        {
            for (int tj = (numRows - 1); tj >= 1; tj--)
            {
                if (playfield[ti - 1, tj - 1])
                {
                    if (playfield[ti - 1, tj])
                        continue;
                    if (tileGrid[ti - 1, tj] == 2)
                        continue;
                    playfield[ti - 1, tj] = true;
                    playfield[ti - 1, tj - 1] = false;
                }
            }
        }
        return playfield;
    }
}
