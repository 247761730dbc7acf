using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// creates the database and handles requests
/// </summary>
public class DbAccess
{
    /// <summary>
    /// One instance per type key. GetInstance builds a new one when the key is missing, maps to
    /// null, or maps to an instance whose connection was closed or could not be opened.
    /// </summary>
    public static Dictionary<string, DbAccess > _instanceTable = new Dictionary<string, DbAccess>();
    private SqliteConnection dbConnection;
    private SqliteCommand queryCommand;
    private SqliteDataReader reader;

    private DbAccess(string dbPath)
    {
		OpenDB(dbPath);
    }

	public static DbAccess GetInstance(string dbPath, string type)
	{
		// After Clear(type) the connection field is null, so the next call for that type reopens.
		// dbPath is ignored while a live instance already exists for the type.
		if (!_instanceTable.ContainsKey(type) || _instanceTable[type] == null || _instanceTable[type].dbConnection == null)
		{
			_instanceTable[type] = new DbAccess(dbPath);
		}
        
		return _instanceTable[type];
	}
    /// <summary>
    /// open the db connection
    /// </summary>
    /// <param name="dbPath"></param>
    public void OpenDB(string dbPath)
    {
		try
		{
			// Builds a Mono.Data.Sqlite connection string of the form "URI=file:<path>".
			string connection = "URI=file:" +dbPath;
			dbConnection = new SqliteConnection(connection); 
			dbConnection.Open();
            // Set after Open, so it applies to commands created from here on.
            dbConnection.DefaultTimeout = 1;
		}
		catch (System.Exception ex)
		{
			// The exception is logged and not rethrown, so the constructor still returns an
			// instance; its connection is dropped, so the next GetInstance tries again.
			Debug.LogError("DbAccess Exception: "+ex);
			dbConnection = null;
		}
    }

	public static void Clear()
	{
		if(_instanceTable!=null && _instanceTable.Count>0){
			foreach(string key in _instanceTable.Keys){
				if (_instanceTable.ContainsKey(key) && _instanceTable[key] != null)
				{
					_instanceTable[key].CloseSqlConnection();
				}
			}
			// The table is replaced after the loop instead of removing keys inside it, because
			// changing a Dictionary while enumerating its Keys throws.
			_instanceTable = new Dictionary<string,DbAccess>();
		}
	}

	/// <summary>
	/// Only closes the connection; the entry stays and GetInstance then treats it as needing a new
	/// instance.
	/// </summary>
	public static void Clear(string connType)
	{
		if (_instanceTable.ContainsKey(connType) && _instanceTable[connType] != null)
		{
			_instanceTable[connType].CloseSqlConnection();
		}
	}


	/// <summary>
	/// Close sql connection
	/// </summary>
	public void CloseSqlConnection()
	{
		// Closes in dependency order: reader, then command, then connection.
		if (reader != null)
		{
			reader.Close();
			reader = null;
		}
		
		if (queryCommand != null)
		{
			queryCommand.Dispose();
			queryCommand = null;
		}

		if (dbConnection != null)
		{
			dbConnection.Close();
			dbConnection = null;
		}
	}

	/// <summary>
	/// exequte insert/update trans
	/// </summary>
	/// <param name="sqlList"></param>
	/// <returns>1 when all were committed, 0 when they were rolled back</returns>
	public int ExecuteSqlTrans(List<string> sqlList)
	{
		// Every statement runs on one command inside one transaction; the first failure rolls back
		// all of them and later statements are not run.
		if (queryCommand != null) queryCommand.Dispose();
		queryCommand = new SqliteCommand (dbConnection);

		using (SqliteTransaction trans = this.BeginTransaction ()) {
			try {
				foreach (string sql in sqlList) {
					queryCommand.CommandText = sql;
					queryCommand.ExecuteNonQuery ();
				}
				trans.Commit ();
				return 1;
			} catch (System.Exception e) {
                Debug.Log("error " + e.Message);
				trans.Rollback ();
				return 0;
			}
		}
	}
	/// <summary>
	/// open transaction
	/// </summary>
	/// <returns></returns>
	public SqliteTransaction BeginTransaction()
	{
		return dbConnection.BeginTransaction();
	}

	/// <summary>
	/// execute query
	/// </summary>
	/// <param name="sqlQuery"></param>
	/// <returns></returns>
	public SqliteDataReader ExecuteQuery(string sqlQuery)
	{
		if (queryCommand != null) queryCommand.Dispose();
		queryCommand = new SqliteCommand (dbConnection);
		queryCommand.CommandText = sqlQuery;
		// The reader is returned open and the caller must close it. A reader left open on this
		// connection can block further commands.
		return queryCommand.ExecuteReader ();
	}


	/// <summary>
	/// execute non query
	/// </summary>
	/// <param name="sqlQuery"></param>
	/// <param name="parameters"></param>
	/// <returns></returns>
	public int ExecuteNonQuery(string sqlQuery, SqliteParameter[] parameters)
	{
		if (queryCommand != null) queryCommand.Dispose();
		queryCommand = new SqliteCommand(dbConnection);
		int successCode = 1;
		try
		{
			queryCommand.CommandText = sqlQuery;
			if (parameters != null)
            {
                queryCommand.Parameters.AddRange(parameters);
            }
			queryCommand.ExecuteNonQuery();
        }
        catch (System.Exception)
		{
			successCode = 0;
		}
		return successCode;
	}

    /// <summary>
    /// execute scalar
    /// </summary>
    /// <param name="sqlQuery"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public object ExecuteScalar(string sqlQuery, SqliteParameter[] parameters)
    {
        object result = null;
        if (queryCommand != null) queryCommand.Dispose();
        queryCommand = new SqliteCommand(dbConnection);

        try
        {
            queryCommand.CommandText = sqlQuery;
            if (parameters != null)
            {
                queryCommand.Parameters.AddRange(parameters);
            }
            // Null when the query fails or returns no rows.
            result = queryCommand.ExecuteScalar();
        }
        catch (System.Exception e)
        {
            Debug.Log("error " + e.Message);
        }
        return result;
    }


	/// <summary>
	/// insert or replaec specific value
	/// tableName: replace table name
	/// cols: replace data column name
	/// values: replace data value
	/// </summary>
	/// <param name="tableName"></param>
	/// <param name="cols"></param>
	/// <param name="values"></param>
	/// <returns></returns>
	public int ReplaceSpecific(string tableName, string[] cols, string[] values)
	{
		// A length mismatch throws before any SQL is built.
		if(cols.Length != values.Length) 
		{
            throw new SqliteException("columns.Length != values.Length");
		}
        
        // create formatted values for the parameterized query
        string[] formatList = new string[cols.Length];
        string[] columnParameterNameList = new string[cols.Length]; 
        var sqlParameterArr = new SqliteParameter[cols.Length];
		for (int i = 0; i < cols.Length; ++i)
		{
			// Parameter names come from column names. For example, cols {"id","text"} on table t
			// gives "REPLACE INTO t(id, text) VALUES (@id, @text)". Only the values are bound;
			// table and column names go into the SQL text as given.
			columnParameterNameList[i] = "@" + cols[i];
			formatList[i] = cols[i] + '=' + columnParameterNameList[i];
			sqlParameterArr[i] = new SqliteParameter(columnParameterNameList[i], values[i]);
		}
        string columnStr = string.Join(", ", cols); 
        string columnValueStr = string.Join(", ", columnParameterNameList); 

		string query = "REPLACE INTO " + tableName +"(" + columnStr + ") VALUES (" + columnValueStr + ")";
		return this.ExecuteNonQuery(query, sqlParameterArr);
	}

	/// <summary>
	/// update into specific table
	/// </summary>
	/// <param name="tableName"></param>
	/// <param name="?"></param>
	/// <param name="?"></param>
	/// <param name="condition"></param>
	/// <returns></returns>
	public int UpdateIntoSpecific(string tableName, string[] cols, string[] values, string condition =""){
		if(cols.Length != values.Length) 
		{
            throw new SqliteException("columns.Length != values.Length");
		}
		
		// create formatted values for the parameterized query
		string[] formatList = new string[cols.Length];
		string[] columnParameterNameList = new string[cols.Length]; 
		var sqlParameterArr = new SqliteParameter[cols.Length];
		for (int i = 0; i < cols.Length; ++i)
		{
			columnParameterNameList[i] = "@" + cols[i];
			formatList[i] = cols[i] + '=' + columnParameterNameList[i];
			sqlParameterArr[i] = new SqliteParameter(columnParameterNameList[i], values[i]);
		}
		
		string query = "UPDATE " + tableName +" SET " + string.Join(", ", formatList);
		// An empty condition updates every row. A non-empty condition is raw SQL placed after
		// WHERE.
		if(condition!=string.Empty){
			query = query + " WHERE "+ condition;
		}
		return this.ExecuteNonQuery(query, sqlParameterArr);
	}


	/// <summary>
	/// Inserts the into specific.
	/// columns: insert column name
	/// values: insert data
	/// </summary>
	/// <returns>The into specific.</returns>
	/// <param name="cols">Cols.</param>
	/// <param name="values">Values.</param>
	public int InsertIntoSpecific(string tableName, string[] cols, string[] values)
	{
		if(cols.Length != values.Length) 
		{
            throw new SqliteException("columns.Length != values.Length");
		}
        
        // create formatted values for the parameterized query
        string columnStr = string.Join(", ", cols); 
        string[] columnParameterNameList = new string[cols.Length]; 
        SqliteParameter[] sqlParameterArr = new SqliteParameter[cols.Length];
        for (int i = 0; i < cols.Length; ++i)
        {
            columnParameterNameList[i] = "@" + cols[i];
            sqlParameterArr[i] = new SqliteParameter(columnParameterNameList[i], values[i]);
        }
        string columnValueStr = string.Join(", ", columnParameterNameList);
        
		string query = "INSERT INTO " + tableName +"(" + columnStr + ") VALUES (" + columnValueStr + ")";
		return this.ExecuteNonQuery(query, sqlParameterArr);		
	}
	
	/// <summary>
	/// Deletes the into specific.
	/// columns: delete condition name
	/// values: delete condition values
	/// </summary>
	/// <returns>The into specific.</returns>
	/// <param name="cols">Cols.</param>
	/// <param name="values">Values.</param>
	public int DeleteIntoSpecific(string tableName, string[] cols, string[] values, string condition = "")
	{
		if(cols.Length != values.Length) 
		{
            throw new SqliteException("columns.Length != values.Length");
		}
		
        // create formatted values for the parameterized query
        var sqlParameterArr = new SqliteParameter[cols.Length];
		// cols needs at least one entry; an empty array throws IndexOutOfRangeException here.
		sqlParameterArr[0] = new SqliteParameter("@" + cols[0], values[0]);
		
		string query = "DELETE FROM " + tableName +" WHERE " + cols[0] + " = @" + cols[0];
        
		for(int i = 1; i < cols.Length;i++ )
		{
			sqlParameterArr[i] = new SqliteParameter("@" + cols[i], values[i]);
			query += " and " + cols[i] + " = @" +cols[i];
		}
		// Appended with no separator, so the condition must start with a space and keyword, for
		// example " and level > 1".
		query += condition;
		return this.ExecuteNonQuery(query, sqlParameterArr);
	}
    /// <summary>
    /// create the table
    /// </summary>
    /// <param name="name"></param>
    /// <param name="col"></param>
    /// <param name="colType"></param>
    public int CreateTable(string name, string[] col, string[] colType)
    {
        if (col.Length != colType.Length)
        {
            throw new SqliteException("columns.Length != colType.Length");
        }
        // Needs at least one column; col[0] is read unconditionally.
        string query = "CREATE TABLE " + name + " (" + col[0] + " " + colType[0];
        for (int i = 1; i < col.Length; ++i)
        {
            query += ", " + col[i] + " " + colType[i];
        }
        query += ")";
        return this.ExecuteNonQuery(query, null);
    }
}
