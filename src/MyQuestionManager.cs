using UnityEngine;
using Mono.Data.Sqlite;

public class MyQuestionManager : MonoBehaviour
{
	[HideInInspector] public int category;
    [HideInInspector] public int stage;
    [HideInInspector] public int level;
    [HideInInspector] public string question;
	
	[HideInInspector] public int min_steps;
	
	[HideInInspector] public int numCols;
	[HideInInspector] public int numRows;
	[HideInInspector] public int count;
	
	[HideInInspector] public int previous_stars;
	
    public void loadQuestion(int temp_category, int temp_stage, int temp_level)
    {
        category = temp_category;
        stage = temp_stage;
        level = temp_level;

        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);

        //Query all matrix
        string SQLQuery = "Select * from QUESTION where category=" + category + " and stage=" + stage + " and level=" + level;
        SqliteDataReader dr = msm.ExecuteQuery(SQLQuery);
           
        dr.Read();
        question = dr["question"].ToString();
        min_steps = int.Parse(dr["min_steps"].ToString());
        
        string[] linePath = question.Split('|');
        string[] rowPath = linePath[0].Split(':');
        
        numCols = rowPath.Length;
        numRows = linePath.Length;
        
        dr.Close();
        msm.CloseSqlConnection();
        
        previous_stars = MyDatabaseManager.GetPreviousStars(category, stage, level);
    }
    
    public void saveHints(int numberOfUsedHints)
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);

        string SQLQuery = "Delete from optionsState where category=" + category + " and stage=" + stage + " and level=" + level;
        database.ExecuteQuery(SQLQuery).Close();
        
        SQLQuery = "Insert into optionsState (category, stage, level, options_states, options_answer_ids)";
        SQLQuery += " values (" + category + "," + stage + "," + level + ",'" + numberOfUsedHints + "','" + numberOfUsedHints + "')";

        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    public void removeHints()
    {
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);

        string SQLQuery = "Delete from optionsState where category=" + category + " and stage=" + stage + " and level=" + level;
        database.ExecuteQuery(SQLQuery);

        database.CloseSqlConnection();
    }

    public void SaveNewSolvedLevelToDB(int stars)
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery1 = "Delete from SolvedLevels where category=" + category + " and stage=" + stage + " and level=" + level;
        msm.ExecuteQuery(SQLQuery1).Close();

        SQLQuery1 = "Insert into SolvedLevels (category, stage, level, stars)";
        SQLQuery1 += " values (" + category + ", " + stage + ", " + level + ", " + stars + ")";
        msm.ExecuteQuery(SQLQuery1);

        msm.CloseSqlConnection();
    }

    public void SaveNewSolvedStageToDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery1 = "Delete from SolvedStages where category=" + category + " and stage=" + stage;
        msm.ExecuteQuery(SQLQuery1).Close();

        SQLQuery1 = "Insert into SolvedStages (category, stage)";
        SQLQuery1 += " values (" + category + ", " + stage + ")";
        msm.ExecuteQuery(SQLQuery1);

        msm.CloseSqlConnection();
    }

    public void SaveNewSolvedCategoryToDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery1 = "Delete from SolvedCategories where category=" + category;
        msm.ExecuteQuery(SQLQuery1).Close();

        SQLQuery1 = "Insert into SolvedCategories (category)";
        SQLQuery1 += " values (" + category + ")";
        msm.ExecuteQuery(SQLQuery1);

        msm.CloseSqlConnection();
    }

    public void SaveNewSolvedGameToDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string SQLQuery1 = "Delete from SolvedGames where game_name='Move the Blocks'";
        msm.ExecuteQuery(SQLQuery1).Close();

        SQLQuery1 = "Insert into SolvedGames (game_name)";
        SQLQuery1 += " values ('Move the Blocks')";
        msm.ExecuteQuery(SQLQuery1);

        msm.CloseSqlConnection();
    }

    public bool VerifyIfSolvedLevelFromDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        
        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedLevels where category=" + category + " and stage=" + stage + " and level=" + level;
        SqliteDataReader dr = msm.ExecuteQuery(SQLQuery);
        dr.Read();
        int n = int.Parse(dr["NumberOfRows"].ToString());

        dr.Close();
        msm.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }
    
    public bool VerifyIfSolvedStageFromDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        
        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedStages where category=" + category + " and stage=" + stage;
        SqliteDataReader dr = msm.ExecuteQuery(SQLQuery);
        dr.Read();
        int n = int.Parse(dr["NumberOfRows"].ToString());

        dr.Close();
        msm.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }
    
    public bool VerifyIfSolvedCategoryFromDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        
        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedCategories where category=" + category;
        SqliteDataReader dr = msm.ExecuteQuery(SQLQuery);
        dr.Read();
        int n = int.Parse(dr["NumberOfRows"].ToString());

        dr.Close();
        msm.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }

    public bool VerifyIfSolvedGameFromDB()
    {
        MyDatabaseManager msm = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);

        string SQLQuery = "Select COUNT(*) as NumberOfRows from SolvedGames";
        SqliteDataReader dr = msm.ExecuteQuery(SQLQuery);
        dr.Read();
        int n = int.Parse(dr["NumberOfRows"].ToString());

        dr.Close();
        msm.CloseSqlConnection();

        if (n > 0)
        {
            return true;
        }
        return false;
    }
}
