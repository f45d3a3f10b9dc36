/*
 * Wraps one SQLite connection along with the latest command and reader, and builds SQL statements
 * as strings that run through ExecuteQuery. The static helpers each create their own manager on
 * one of two databases. The game-state one holds LASTPLAYLEVEL, SolvedLevels, SolvedStages and
 * SolvedCategories, and the question one supplies counts and maxima over QUESTION. Each helper
 * runs its query, reads at most the first row, then closes the reader and the connection, so no
 * connection outlives a call. Save helpers delete matching rows before inserting, which keeps one
 * row per key.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;

public class MyDatabaseManager
{
    /// <summary>
    /// The constructor opens this and CloseSqlConnection sets it to null; after that, ExecuteQuery
    /// on the same instance throws a NullReferenceException until OpenDB is called again.
    /// </summary>
    private SqliteConnection dbConnection;
    /// <summary>
    /// Only the latest command and reader are kept, because each ExecuteQuery or SelectWhere
    /// overwrites both fields. CloseSqlConnection therefore reaches only the last ones, and earlier
    /// readers must be closed by the caller.
    /// </summary>
    private SqliteCommand dbCommand;
    private SqliteDataReader reader;

    /// <summary>
    /// The connection is opened at once, so a new instance can run queries right away and must
    /// later be released with CloseSqlConnection.
    /// </summary>
    public MyDatabaseManager(string connectionString)
    {
        OpenDB(connectionString);
    }

    /// <summary>
    /// Assigns and opens a new connection; a connection already held in the field is replaced, not
    /// closed, so reopen only after CloseSqlConnection.
    /// </summary>
    public void OpenDB(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    /// <summary>
    /// Releases in dependency order: the command is cancelled, then the reader is closed, then the
    /// connection it reads from. Each field is nulled even when it was already null, so a second
    /// call does nothing.
    /// </summary>
    public void CloseSqlConnection()
    {
        if (dbCommand != null)
        {
            dbCommand.Cancel();
        }

        dbCommand = null;

        if (reader != null)
        {
            reader.Close();
        }

        reader = null;

        if (dbConnection != null)
        {
            dbConnection.Close();
        }

        dbConnection = null;
    }


    /// <summary>
    /// Used for every statement, reads and writes alike. For INSERT, DELETE or CREATE the returned
    /// reader has no rows, and callers close it before issuing the next command on the connection.
    /// </summary>
    public SqliteDataReader ExecuteQuery(string sqlQuery)
    {
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = sqlQuery;
        reader = dbCommand.ExecuteReader();

        return reader;
    }
    
    //Read the full table - use of specific to read only some data instead of all
     public SqliteDataReader ReadFullTable(string tableName)
     {
        string query;
        // The table name is concatenated unquoted, so it must be a plain identifier: "QUESTION"
        // gives SELECT * FROM QUESTION.
        query="SELECT * FROM " + tableName;
        return ExecuteQuery(query);
     }

     //Selects the data with condition given as parameter
     public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values)
     {
        // Mismatched lengths throw before any SQL is built; empty items or col arrays fail later
        // with an IndexOutOfRangeException at items[0] or col[0].
        if ( col.Length != operation.Length || operation.Length != values.Length)
           throw new SqliteException("col.Length != operation.Length != values.Length");

        string query;
        query = "SELECT " + items[0];

        for (int i = 1; i < items.Length; i++)
            query += ", " + items[i];

        // Conditions are joined with AND only. Items {a,b}, col {x,y} and operation {"=",">"} give
        // "SELECT a, b FROM t WHERE x=@value0  AND y>@value1 ", with each operator written
        // directly after its column name.
        query += " FROM " + tableName + " WHERE " + col[0] + operation[0] + "@value0 ";

        for (int i = 1; i < col.Length; i++)
            query += " AND " + col[i] + operation[i] + "@value" + i + " ";

        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = query;

        // Only the values are bound as parameters, named @value0, @value1 in the same order as
        // col; column names, operators and the table name stay literal text.
        for (int i = 0; i < values.Length; i++)
            dbCommand.Parameters.AddWithValue("@value" + i, values[i]);

        reader = dbCommand.ExecuteReader();
        return reader;
    }

     //Make a insert into data to the table
     public SqliteDataReader InsertInto(string tableName, string[] values)
     {
        string query;
        // Values are pasted in as raw SQL, in table column order, so text values must carry their
        // own quotes: {"1", "'abc'"} gives INSERT INTO t VALUES (1, 'abc').
        query = "INSERT INTO " + tableName + " VALUES (" + values[0];

        for (int i = 1; i < values.Length; i++)
            query += ", " + values[i];
        
        query += ")";

        return ExecuteQuery(query);
      }

     //Insert values in a specific
     public SqliteDataReader InsertIntoSpecific (string tableName, string[] cols, string[] values)
     {
        // The same raw-text rule as InsertInto applies: cols {a,b} with values {1,2} produce
        // INSERT INTO t(a, b) VALUES (1, 2). Empty arrays throw an IndexOutOfRangeException at
        // cols[0].
        if ( cols.Length != values.Length )
           throw new SqliteException("columns.Length != values.Length");

        string query;
        query = "INSERT INTO " + tableName + "(" + cols[0];

        for (int i = 1; i < cols.Length; i++)
            query += ", " + cols[i];

        query += ") VALUES (" + values[0];

        for (int i = 1; i < values.Length; i++)
            query += ", " + values[i];
        
        query += ")";

        return ExecuteQuery(query);
    }

     //Delete all table contetnts
     public SqliteDataReader DeleteContents(string tableName)
     {
        string query;
        // With no WHERE clause every row is removed, while the table itself stays defined.
        query = "DELETE FROM " + tableName;
        return ExecuteQuery(query);
     }

     //Create the table with the column and the columnType (columnType - INT, VARCHAR, etc)
     public SqliteDataReader CreateTable(string name, string[] col, string[] colType)
     {
        // Each name is paired with the type at the same index: col {id,name} and colType
        // {INT,VARCHAR} give CREATE TABLE t (id INT, name VARCHAR).
        if ( col.Length != colType.Length )
            throw new SqliteException("columns.Length != colType.Length" );
         string query;
         query = "CREATE TABLE " + name + " (" + col[0] + " " + colType[0];

         for(int i=1; i < col.Length; i++)
               query += ", " + col[i] + " " + colType[i];

         query += ")";

         return ExecuteQuery(query);
      }

     /// <summary>
     /// Returns the level stored for this category and stage from the first matching row only, or 1
     /// when no row matches, so a stage with no saved entry opens at level 1.
     /// </summary>
     public static int loadLastPlayLevelFromDB(int category, int stage)
      {
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select level from LASTPLAYLEVEL where category=" + category + " and stage=" + stage;
          SqliteDataReader reader = database.ExecuteQuery(query);
          int result;
          // HasRows guards the Read, since an empty result leaves reader["level"] with no current
          // row.
          if (reader.HasRows)
          {
              reader.Read();
              result = int.Parse(reader["level"].ToString());
          }
          else
          {
              result = 1;
          }
          reader.Close();
          database.CloseSqlConnection();
          return result;

  }
		
     /// <summary>
     /// The same lookup filtered by category alone, returning {stage, level} from the first
     /// matching row or {1, 1} when none exists.
     /// </summary>
     public static int[] loadLastPlayLevelFromDB(int category)
      {
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select stage, level from LASTPLAYLEVEL where category=" + category;
          SqliteDataReader reader = database.ExecuteQuery(query);
          int[] result = new int[2];
          if (reader.HasRows)
          {
              reader.Read();
              result[0] = int.Parse(reader["stage"].ToString());
              result[1] = int.Parse(reader["level"].ToString());
          }
          else
          {
              result[0] = 1;
              result[1] = 1;
          }
          reader.Close();
          database.CloseSqlConnection();
          return result;
  }

/// <summary>
/// Reads the single row that SaveLastPlayLevelToDB leaves behind and returns {category, stage,
/// level}, or {1, 1, 1} for an empty table.
/// </summary>
public static int[] loadLastPlayLevelFromDB()
      {
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select category, stage, level from LASTPLAYLEVEL";
          SqliteDataReader reader = database.ExecuteQuery(query);
          int[] result = new int[3];
          if (reader.HasRows)
          {
              reader.Read();
              result[0] = int.Parse(reader["category"].ToString());
              result[1] = int.Parse(reader["stage"].ToString());
              result[2] = int.Parse(reader["level"].ToString());
          }
          else
          {
              result[0] = 1;
              result[1] = 1;
              result[2] = 1;
          }
          reader.Close();
          database.CloseSqlConnection();
          return result;
  }

/// <summary>
/// Returns the stars column of the first SolvedLevels row for this level, or 0 when the level has
/// no row yet.
/// </summary>
public static int GetPreviousStars(int category, int stage, int level)
     {
         int result = 0;

         MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
         String query = "Select * from SolvedLevels where category=" + category.ToString() + " and stage=" + stage.ToString() + " and level=" + level.ToString();
         SqliteDataReader reader = database.ExecuteQuery(query);
         if (reader.HasRows)
         {
             reader.Read();
             result = int.Parse(reader["stars"].ToString());
         }
         else
         {
             result = 0;
         }
         reader.Close();
         
         database.ExecuteQuery(query);
         database.CloseSqlConnection();
         return result;
     }

//Load number of levels from a specific category and stage
public static int LoadNumberOfLevelsFromDB(int category, int stage)
      {
          // COUNT(*) yields exactly one row, so Read runs without a HasRows check, and a category
          // and stage with no questions give 0 rather than an exception.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
          String query = "Select COUNT(*) as NumberOfRows from QUESTION where category=" + category + " and stage=" + stage;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();
          return result;
      }

     //Load number of levelsolved from a specific category and stage from the database
     public static int GetNumberOfSolvedLevelFromDB(int category, int stage)
      {
          // Counts SolvedLevels rows; because SaveNewSolvedLevelToDB deletes before inserting,
          // each level is counted once however often it is solved.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select COUNT(*) as NumberOfRows from SolvedLevels where category=" + category + " and stage=" + stage;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();
          return result;
      }
		
	//Verifies if the solved level is in the database
    public static bool VerifyIfSolvedLevelFromDB(int category, int stage, int level)
      {
          // The result is true for one or more matching rows and false for none.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select COUNT(*) as NumberOfRows from SolvedLevels where category=" + category + " and stage=" + stage + " and level=" + level;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();

          if (result > 0)
              return true;
          else
              return false;
      }

	
     /// <summary>
     /// The WHERE 1=1 delete empties LASTPLAYLEVEL, so after the insert the table holds one row,
     /// the one the parameterless loader reads. The delete's reader is closed before the insert
     /// runs on the same connection.
     /// </summary>
     public static void SaveLastPlayLevelToDB(int category, int stage, int level)
      {
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          string query = "Delete from LASTPLAYLEVEL where 1=1" ;
          database.ExecuteQuery(query).Close();
          query = "Insert into LASTPLAYLEVEL (category, stage, level)";
          query += " values (" + category + ", " + stage + ", " + level + ")";
          database.ExecuteQuery(query);
          database.CloseSqlConnection();
      }
		
	//Save a solved level in the database
     public static void SaveNewSolvedLevelToDB(int category, int stage, int level)
      {
          // Deleting the matching row first keeps at most one SolvedLevels row per category, stage
          // and level, so saving the same level again does not raise the counts above.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          string query = "Delete from SolvedLevels where category=" + category + " and stage=" + stage + " and level=" + level;
          database.ExecuteQuery(query).Close();
          query = "Insert into SolvedLevels (category, stage, level)";
          query += " values (" + category + ", " + stage + ", " + level + ")";
          database.ExecuteQuery(query);
          database.CloseSqlConnection();
      }
		
	//Load number of stages from a specific category
     public static int LoadNumberOfStagesFromDB(int category)
      {
          // Takes the highest stage number as the stage count, which equals the number of stages
          // only when they run from 1 to n without gaps. A category with no questions makes max()
          // return NULL, whose empty text int.Parse rejects with a FormatException.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
          string query = "Select max(stage) as MAXSTAGE from QUESTION where category=" + category;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["MAXSTAGE"].ToString());
          reader.Close();
          database.CloseSqlConnection();
          return result;
      }

     //Load number of stagesolved from a specific category from the database
     public static int GetNumberOfSolvedStagesFromDB(int category)
      {
          // Counts rows rather than reading a maximum, so a category with no solved stages gives
          // 0. The delete-then-insert in SaveNewSolvedStageToDB keeps each stage counted once.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select COUNT(*) as NumberOfRows from SolvedStages where category=" + category;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();
          return result;
      }
		
	//Save a solved stage in the database
     public static void SaveNewSolvedStageToDB(int category, int stage)
      {
          // Uses the same delete-then-insert pattern, keyed on category and stage.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          string query = "Delete from SolvedStages where category=" + category + " and stage=" + stage;
          database.ExecuteQuery(query).Close();
          query = "Insert into SolvedStages (category, stage)";
          query += " values (" + category + ", " + stage + ")";
          database.ExecuteQuery(query);
          database.CloseSqlConnection();
      }
	
	//Verifies if the solved stage is in the database
     public static bool VerifyIfSolvedStageFromDB(int category, int stage)
      {
          // Returns true when this category and stage already have a SolvedStages row.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select COUNT(*) as NumberOfRows from SolvedStages where category=" + category + " and stage=" + stage;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();

          if (result > 0)
              return true;
          else
              return false;
      }
		
	//Load number of categories from the database
     public static int LoadNumberOfCategoriesFromDB()
      {
          // As with stages, the highest category number stands for the count, and an empty
          // QUESTION table yields NULL, which int.Parse rejects.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
          String query = "Select max(category) as MAXCATEGORY from QUESTION";
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["MAXCATEGORY"].ToString());
          reader.Close();
          database.CloseSqlConnection();
          return result;
      }

     //Load number of solved categories from the database
     public static int GetNumberOfSolvedCategoriesFromDB()
      {
          // Counts all SolvedCategories rows, one per category because of the delete before each
          // insert in SaveNewSolvedCategoryToDB.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select COUNT(*) as NumberOfRows from SolvedCategories";
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();
          return result;
      }
		
	//Save a solved category in the database
   public static void SaveNewSolvedCategoryToDB(int category)
    {
        // Delete-then-insert keyed on category alone.
        MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
        string query = "Delete from SolvedCategories where category=" + category;
        database.ExecuteQuery(query).Close();
        query = "Insert into SolvedCategories (category)";
        query += " values (" + category + ")";
        database.ExecuteQuery(query);
        database.CloseSqlConnection();
    }
	
	//Verifies if the solved category is in the database
    public static bool VerifyIfSolvedCategoryFromDB(int category)
      {
          // Returns true when this category already has a SolvedCategories row.
          MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
          String query = "Select COUNT(*) as NumberOfRows from SolvedCategories where category=" + category;
          SqliteDataReader reader = database.ExecuteQuery(query);
          reader.Read();
          int result = int.Parse(reader["NumberOfRows"].ToString());
          reader.Close();
          database.CloseSqlConnection();

          if (result > 0)
              return true;
          else
              return false;
      }
}
