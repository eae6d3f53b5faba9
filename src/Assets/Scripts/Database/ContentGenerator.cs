/*
 * Gives the game read access to the content database. Open makes a single read-only connection,
 * each Get method reads one whole table into a new list, and StartMatchTextSession hands the same
 * connection to MatchTextProvider. Open must run before any Get call. Close drops the connection
 * so that a later Open creates a fresh one. DatabaseConnection makes sure the database file exists
 * in persistent storage before opening it.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using SQLite;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Database
{
    public class ContentGenerator : GenericSingleton<ContentGenerator>
    {
        private const string PRODUCTION_DATABASE_NAME = "ProductionContent.db";
        private const string TEST_DATABASE_NAME = "TestContent.db";

        private DatabaseConnection database;

        public ContentGenerator()
        {
        }

        public void Open()
        {
            // Repeated Open calls reuse the existing connection.
            if (database == null)
            {

                // Opens the test content database, not the production one named above.
                database = new DatabaseConnection(TEST_DATABASE_NAME, SQLiteOpenFlags.ReadOnly, true);
            }
        }
        public void Close()
        {
            if (database != null)
            {
                this.database.Connection.Close();
                // Cleared so that Open reconnects rather than reusing a closed connection.
                this.database = null;
            }
        }
        public void StartMatchTextSession()
        {
            MatchTextProvider.Instance.Setup(database);
        }

        public List<Occupation> GetOccupations()
        {
            // Materializes the table query into a list, so callers hold rows that no longer depend
            // on the connection.
            return new List<Occupation>(this.database.Connection.Table<Occupation>());
        }
        public List<PlayerTemplate> GetPlayerTemplates()
        {
            return new List<PlayerTemplate>(this.database.Connection.Table<PlayerTemplate>());
        }
        public List<FirstName> GetFirstNames()
        {
            return new List<FirstName>(this.database.Connection.Table<FirstName>());
        }
        public List<LastName> GetLastNames()
        {
            return new List<LastName>(this.database.Connection.Table<LastName>());
        }
        public List<PremadePlayer> GetPremadePlayers()
        {
            return new List<PremadePlayer>(this.database.Connection.Table<PremadePlayer>());
        }
        public List<PremadeTeam> GetPremadeTeams()
        {
            return new List<PremadeTeam>(this.database.Connection.Table<PremadeTeam>());
        }
        public List<MajorTrait> GetMajorTraits()
        {
            return new List<MajorTrait>(this.database.Connection.Table<MajorTrait>());
        }
        public List<MinorTrait> GetMinortraits()
        {
            return new List<MinorTrait>(this.database.Connection.Table<MinorTrait>());
        }
        public List<Nickname> GetNicknames()
        {
            return new List<Nickname>(this.database.Connection.Table<Nickname>());
        }
        public List<Injury> GetInjuries()
        {
            return new List<Injury>(this.database.Connection.Table<Injury>());
        }
        public List<TeamName> GetTeamNames()
        {
            return new List<TeamName>(this.database.Connection.Table<TeamName>());
        }
        public List<GameText> GetGameText()
        {
            return new List<GameText>(this.database.Connection.Table<GameText>());
        }
    }

    public class DatabaseConnection
    {
        public DatabaseConnection(string dbName, SQLiteOpenFlags flags, bool useTemplate = false)
        {
            var path = $"{Application.persistentDataPath}/{dbName}";

            // On first run the file exists only inside the Android package, so it is copied out
            // once. Later runs open the copy already on disk.
            var copyDbFromApk = !File.Exists(path);
            if (copyDbFromApk)
            {
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + dbName);


                // Spins until the read finishes, blocking the calling thread, because the bytes
                // must be on disk before the connection can open.
                while (!loadDb.isDone) { }

                File.WriteAllBytes(path, loadDb.bytes);
            }

            // Open the Sqlite DB into a connection

            this.Connection = new SQLiteConnection(path, flags);
        }

        public SQLiteConnection Connection { get; private set; }
    }
}
