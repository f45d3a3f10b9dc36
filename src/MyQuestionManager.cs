/*
 * Loads one puzzle from the question database and records progress in the hint and game-state
 * databases. loadQuestion stores category, stage and level in fields, and every save, remove and
 * verify method builds its SQL from those fields. loadQuestion, or setting those fields, must
 * therefore come first. Each method opens its own connection and closes it before returning, so no
 * connection stays open between calls. Each save deletes any matching row before inserting, which
 * keeps at most one row per key from these methods.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class MyQuestionManager : MonoBehaviour
{
	/// <summary>
	/// Key of the loaded puzzle; the other methods read these three fields rather than taking
	/// parameters.
	/// </summary>
	[HideInInspector] public int category;
    [HideInInspector] public int stage;
    [HideInInspector] public int level;
    [HideInInspector] public string question;
	
	[HideInInspector] public int min_steps;
	
	[HideInInspector] public int numCols;
	[HideInInspector] public int numRows;
	[HideInInspector] public int count;
	
	/// <summary>
	/// Star count from an earlier solve of this level, filled in by loadQuestion after its own
	/// connection is closed.
	/// </summary>
	[HideInInspector] public int previous_stars;
	
    public void loadQuestion(int temp_category, int temp_stage, int temp_level)
    {
        category = temp_category;
        stage = temp_stage;
        level = temp_level;

        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);

        //Query all matrix
        string SQLQuery = "Select * from QUESTION where category=" + category + " and stage=" + stage + " and level=" + level;
        SqliteDataReader reader = database.ExecuteQuery(SQLQuery);
           
        // Only the first returned row is used, so the three keys are expected to pick out a single
        // puzzle.
        reader.Read();
        question = reader["question"].ToString();
        // int.Parse throws if the stored min_steps text is not a whole number.
        min_steps = int.Parse(reader["min_steps"].ToString());
        
        // Example: "3F:0T|0F:2F" splits into two rows, and the first row splits into two cells,
        // giving numCols 2 and numRows 2; later rows are not checked against the first row's
        // length.
        string[] linePath = question.Split('|');
        string[] rowPath = linePath[0].Split(':');
        
        numCols = rowPath.Length;
        numRows = linePath.Length;
        
        reader.Close();
        database.CloseSqlConnection();
        
        // Stars come from a static call that does not use the connection opened above.
        previous_stars = MyDatabaseManager.GetPreviousStars(category, stage, level);
    }
    
    /// <summary>
    /// The same hint count is written as quoted text into both options_states and
    /// options_answer_ids. The delete runs first, so a repeat call for the same level replaces the
    /// row rather than adding another.
    /// </summary>
    public void saveHints(int numberOfUsedHints)
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);

        string SQLQuery = "Delete from optionsState where category=" + category + " and stage=" + stage + " and level=" + level;
        // The reader from the delete is closed before the insert runs on the same connection.
        database.ExecuteQuery(SQLQuery).Close();
        
        SQLQuery = "Insert into optionsState (category, stage, level, options_states, options_answer_ids)";
        SQLQuery += " values (" + category + "," + stage + "," + level + ",'" + numberOfUsedHints + "','" + numberOfUsedHints + "')";

        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    /// <summary>
    /// Clears the stored hint row for the current level and inserts nothing afterwards.
    /// </summary>
    public void removeHints()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);

        string SQLQuery = "Delete from optionsState where category=" + category + " and stage=" + stage + " and level=" + level;
        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    /// <summary>
    /// Delete then insert keeps one SolvedLevels row per category, stage and level, so a later
    /// solve overwrites the star count even when it has fewer stars.
    /// </summary>
    public void SaveNewSolvedLevelToDB(int stars)
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery = "Delete from SolvedLevels where category=" + category + " and stage=" + stage + " and level=" + level;
        database.ExecuteQuery(SQLQuery).Close();

        SQLQuery = "Insert into SolvedLevels (category, stage, level, stars)";
        SQLQuery += " values (" + category + ", " + stage + ", " + level + ", " + stars + ")";
        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    /// <summary>
    /// Same replace pattern, keyed on category and stage only, so level is ignored.
    /// </summary>
    public void SaveNewSolvedStageToDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery = "Delete from SolvedStages where category=" + category + " and stage=" + stage;
        database.ExecuteQuery(SQLQuery).Close();

        SQLQuery = "Insert into SolvedStages (category, stage)";
        SQLQuery += " values (" + category + ", " + stage + ")";
        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    /// <summary>
    /// Same replace pattern, keyed on category alone.
    /// </summary>
    public void SaveNewSolvedCategoryToDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery = "Delete from SolvedCategories where category=" + category;
        database.ExecuteQuery(SQLQuery).Close();

        SQLQuery = "Insert into SolvedCategories (category)";
        SQLQuery += " values (" + category + ")";
        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    /// <summary>
    /// Both statements use a fixed game name, so the result does not depend on the loaded keys.
    /// </summary>
    public void SaveNewSolvedGameToDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery = "Delete from SolvedGames where game_name='Move the Blocks'";
        database.ExecuteQuery(SQLQuery).Close();

        SQLQuery = "Insert into SolvedGames (game_name)";
        SQLQuery += " values ('Move the Blocks')";
        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    /// <summary>
    /// COUNT(*) always yields exactly one row, so a single Read is enough; the result is true when
    /// at least one matching row exists.
    /// </summary>
    public bool VerifyIfSolvedLevelFromDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        
        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedLevels where category=" + category + " and stage=" + stage + " and level=" + level;
        SqliteDataReader reader = database.ExecuteQuery(SQLQuery);
        reader.Read();
        int n = int.Parse(reader["NumberOfRows"].ToString());

        reader.Close();
        database.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }
    
    public bool VerifyIfSolvedStageFromDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        
        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedStages where category=" + category + " and stage=" + stage;
        SqliteDataReader reader = database.ExecuteQuery(SQLQuery);
        reader.Read();
        int n = int.Parse(reader["NumberOfRows"].ToString());

        reader.Close();
        database.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }
    
    public bool VerifyIfSolvedCategoryFromDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        
        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedCategories where category=" + category;
        SqliteDataReader reader = database.ExecuteQuery(SQLQuery);
        reader.Read();
        int n = int.Parse(reader["NumberOfRows"].ToString());

        reader.Close();
        database.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts every row in SolvedGames with no name filter, so any row at all makes this true.
    /// </summary>
    public bool VerifyIfSolvedGameFromDB()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);

        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedGames";
        SqliteDataReader reader = database.ExecuteQuery(SQLQuery);
        reader.Read();
        int n = int.Parse(reader["NumberOfRows"].ToString());

        reader.Close();
        database.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }
}
