/*
 * Keeps the whole save game in memory as one typed table per model type and moves it to and from a
 * SQLite file named by DATABASE_NAME, with a serializer registered per type. NewGame creates the
 * schema and seeds the in-memory tables, Load fills the tables and then rebuilds object references
 * from the foreign keys kept in each model's database entity, and Save writes every table back
 * inside one transaction. Clear drops the schema and empties memory. The Calendar, League and User
 * properties point at the first model of their tables and are reset by each of these operations.
 */
namespace Assets.Scripts.Database.SaveGame
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Assets.Scripts.Config;
    using Assets.Scripts.Database.SaveGame.Migrations;
    using Assets.Scripts.Database.SaveGame.Serializers;
    using Assets.Scripts.Helpers;
    using Assets.Scripts.Models;
    using Assets.Scripts.Models.Calendar;
    using Assets.Scripts.Models.Calendar.Events;
    using Assets.Scripts.Models.Competition;
    using Assets.Scripts.Models.Training;
    using Assets.Scripts.Notifications;

    using SQLite;

    /// <summary>
    /// Singleton holder for the current save; every caller shares the one set of tables and
    /// serializers built by the constructor.
    /// </summary>
    public class SaveGameData : GenericSingleton<SaveGameData>
    {
        public const string DATABASE_NAME = "SaveGame.db";

        /// <summary>
        /// One in-memory table per model type, keyed by the exact runtime type; AddModel, SaveTable
        /// and Link look tables up here, so a type without an entry throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Type, ITable> tables;

        /// <summary>
        /// Serializer per model type; SaveTable uses it untyped, while LoadTable casts it to
        /// Serializer&lt;TModel&gt;, so each entry must match its key type.
        /// </summary>
        private Dictionary<Type, Serializer> serializers;

        /// <summary>
        /// Fix-ups run in list order at the end of every Load, after missing upgrades and training
        /// slots have been added back.
        /// </summary>
        private List<Action<SaveGameData>> migrations;

        /// <summary>
        /// Current calendar, league and user; NewGame and Load set them, Save re-reads them from
        /// the first row of their tables, and Clear sets them to null.
        /// </summary>
        public Calendar Calendar { get; set; }

        public League League { get; set; }

        public User User { get; set; }

        public Table<User> Users { get; set; }

        public Table<Upgrade> Upgrades { get; set; }

        public Table<League> Leagues { get; set; }

        public Table<Division> Divisions { get; set; }

        public Table<Team> Teams { get; set; }

        public Table<Player> Players { get; set; }

        public Table<Calendar> Calendars { get; set; }

        public Table<CalendarEvent> CalendarEvents { get; set; }

        public Table<Fixture> Fixtures { get; set; }

        public Table<Notification> Notifications { get; set; }

        public Table<RecruitmentAd> RecruitmentAds { get; set; }

        public Table<RecruitmentAdResponse> RecruitmentAdResponses { get; set; }
        
        public Table<InjuryModel> Injuries { get; set; }

        public Table<TrainingSlot> TrainingSlots { get; set; }

        public Table<TeamStats> TeamStats { get; set; }

        public Table<Trophy> Trophies { get; set; }

        /// <summary>
        /// Serializers must be registered before any Load or Save runs, and CreateTable fills the
        /// tables dictionary at the same time as it sets each typed property.
        /// </summary>
        public SaveGameData()
        {
            this.serializers = new Dictionary<Type, Serializer>();
            this.serializers[typeof(League)] = new LeagueSerializer();
            this.serializers[typeof(Division)] = new DivisionSerializer();
            this.serializers[typeof(Team)] = new TeamSerializer();
            this.serializers[typeof(Player)] = new PlayerSerializer();
            this.serializers[typeof(Calendar)] = new CalendarSerializer();
            this.serializers[typeof(CalendarEvent)] = new CalendarEventSerializer();
            this.serializers[typeof(Fixture)] = new FixtureSerializer();
            this.serializers[typeof(User)] = new UserSerializer();
            this.serializers[typeof(Notification)] = new NotificationSerializer();
            this.serializers[typeof(RecruitmentAd)] = new RecruitmentAdSerializer();
            this.serializers[typeof(RecruitmentAdResponse)] = new RecruitmentAdResponseSerializer();
            this.serializers[typeof(InjuryModel)] = new InjurySerializer();
            this.serializers[typeof(TrainingSlot)] = new TrainingSlotSerializer();
            this.serializers[typeof(TeamStats)] = new TeamStatsSerializer();
            this.serializers[typeof(Trophy)] = new TrophySerializer();
            this.serializers[typeof(Upgrade)] = new UpgradeSerializer();

            this.tables = new Dictionary<Type, ITable>();

            // Only one migration is registered, and it runs on every Load, including loads of
            // saves that are already current.
            this.migrations = new List<Action<SaveGameData>>();
            this.migrations.Add(v1_0_to_v1_1.CoachesToUpgrades);

            this.Leagues = this.CreateTable<League>();
            this.Divisions = this.CreateTable<Division>();
            this.Teams = this.CreateTable<Team>();
            this.Players = this.CreateTable<Player>();
            this.Calendars = this.CreateTable<Calendar>();
            this.CalendarEvents = this.CreateTable<CalendarEvent>();
            this.Fixtures = this.CreateTable<Fixture>();
            this.Users = this.CreateTable<User>();
            this.Notifications = this.CreateTable<Notification>();
            this.RecruitmentAds = this.CreateTable<RecruitmentAd>();
            this.RecruitmentAdResponses = this.CreateTable<RecruitmentAdResponse>();
            this.Injuries = this.CreateTable<InjuryModel>();
            this.TrainingSlots = this.CreateTable<TrainingSlot>();
            this.TeamStats = this.CreateTable<TeamStats>();
            this.Trophies = this.CreateTable<Trophy>();
            this.Upgrades = this.CreateTable<Upgrade>();
        }

        /// <summary>
        /// Drops every database table and empties the in-memory tables; with clearTeamStats false
        /// the in-memory TeamStats are kept, but their database table is still dropped here.
        /// </summary>
        public void Clear(bool clearTeamStats = true)
        {
            // Opened with the Create flag so clearing also works when the file does not exist yet.
            var connection = new DatabaseConnection(
                DATABASE_NAME,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create,
                false).Connection;

            connection.DropTable<LeagueDatabaseEntity>();
            connection.DropTable<DivisionDatabaseEntity>();
            connection.DropTable<TeamDatabaseEntity>();
            connection.DropTable<PlayerDatabaseEntity>();
            connection.DropTable<CalendarDatabaseEntity>();
            connection.DropTable<CalendarEventDatabaseEntity>();
            connection.DropTable<FixtureDatabaseEntity>();
            connection.DropTable<UserDatabaseEntity>();
            connection.DropTable<NotificationDatabaseEntity>();
            connection.DropTable<RecruitmentAdDatabaseEntity>();
            connection.DropTable<RecruitmentAdResponseDatabaseEntity>();
            connection.DropTable<InjuryDatabaseEntity>();
            connection.DropTable<TeamStatsDatabaseEntity>();
            connection.DropTable<TrophyDatabaseEntity>();
            connection.DropTable<UpgradeDatabaseEntity>();
            connection.DropTable<TrainingSlotDatabaseEntity>();
            
            // After the drops, the in-memory tables are emptied too, so a later Save does not
            // write the old models back into a fresh schema.
            this.Users.DeleteAll();
            this.Calendars.DeleteAll();
            this.Leagues.DeleteAll();
            this.Divisions.DeleteAll();
            this.Teams.DeleteAll();
            this.Players.DeleteAll();
            this.Calendars.DeleteAll();
            this.CalendarEvents.DeleteAll();
            this.Fixtures.DeleteAll();
            this.Users.DeleteAll();
            this.Notifications.DeleteAll();
            this.RecruitmentAds.DeleteAll();
            this.RecruitmentAdResponses.DeleteAll();
            this.Injuries.DeleteAll();
            this.TrainingSlots.DeleteAll();
            this.Trophies.DeleteAll();
            this.Upgrades.DeleteAll();
            if (clearTeamStats)
            {
                this.TeamStats.DeleteAll();
            }

            connection.Commit();
            connection.Close();

            // The current references are nulled last, so no caller keeps using models that are no
            // longer in any table.
            this.User = null;
            this.Calendar = null;
            this.League = null;
        }

        /// <summary>
        /// Starts a game only in memory: the connection is used just to create the schema, and
        /// nothing is written until Save runs.
        /// </summary>
        public void NewGame(Team userTeam, Player userPlayer, League league)
        {
            var connection = new DatabaseConnection(
                DATABASE_NAME,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create,
                false).Connection;

            // CreateTable is called for each entity type so that Save, which opens the file
            // without the Create flag, finds every table it writes to.
            connection.CreateTable<LeagueDatabaseEntity>();
            connection.CreateTable<DivisionDatabaseEntity>();
            connection.CreateTable<TeamDatabaseEntity>();
            connection.CreateTable<PlayerDatabaseEntity>();
            connection.CreateTable<CalendarDatabaseEntity>();
            connection.CreateTable<CalendarEventDatabaseEntity>();
            connection.CreateTable<FixtureDatabaseEntity>();
            connection.CreateTable<UserDatabaseEntity>();
            connection.CreateTable<NotificationDatabaseEntity>();
            connection.CreateTable<RecruitmentAdDatabaseEntity>();
            connection.CreateTable<RecruitmentAdResponseDatabaseEntity>();
            connection.CreateTable<InjuryDatabaseEntity>();
            connection.CreateTable<TeamStatsDatabaseEntity>();
            connection.CreateTable<TrophyDatabaseEntity>();
            connection.CreateTable<UpgradeDatabaseEntity>();
            connection.CreateTable<TrainingSlotDatabaseEntity>();
            connection.Close();

            this.Calendar = new Calendar();
            this.AddModel(this.Calendar);

            this.League = league;

            // The user starts with GameConstants.STARTING_COINS and is bound to the chosen team
            // and player before being added, so its saved team and player IDs point at them.
            this.User = new User(GameConstants.STARTING_COINS);
            this.User.SetTeam(userTeam);
            this.User.SetPlayer(userPlayer);

            // Only the user, the league, the user's team and that team's players are added here;
            // any other models must reach the tables through AddModel or AddModels before Save.
            this.AddModel(this.User);
            this.AddModel(league);
            this.AddModel(userTeam);
            foreach (var player in userTeam.Players) { this.AddModel(player); }

            // One Upgrade per configured upgrade ID, so every later lookup by UpgradeID finds a
            // model.
            foreach (var upgradeId in UpgradeConfig.All.Keys)
            {
                this.Upgrades.Add(new Upgrade { UpgradeID = upgradeId });
            }

            // Each coach gets three training slots, index 0 to 2, for the stat mapped to it, and
            // each slot is tied to the Upgrade with the same ID; FirstOrDefault yields null if a
            // coach ID is missing from UpgradeConfig.All.
            foreach (var upgradeId in UpgradeConfig.Coaches.Keys)
            {
                var coachType = UpgradeConfig.CoachToStats[upgradeId];
                for (var i = 0; i < 3; i++)
                {
                    this.TrainingSlots.Add(
                        new TrainingSlot
                            {
                                Stat = coachType,
                                Upgrade = this.Upgrades.AllModels.FirstOrDefault(u => u.UpgradeID == upgradeId),
                                SlotIndex = i
                            });
                }
            }

            // Every currency change writes the whole save to disk.
            this.User.OnCurrencyChanged += (amount, reason) => this.Save();
        }

        /// <summary>
        /// The file is opened without the Create flag, so it must already exist. All tables are
        /// loaded before any Link pass, because linking looks objects up by ID in the other tables.
        /// </summary>
        public void Load()
        {
            var db = new DatabaseConnection(DATABASE_NAME, SQLiteOpenFlags.ReadWrite, false).Connection;

            this.LoadTable(this.Users, db);
            this.LoadTable(this.Leagues, db);
            this.LoadTable(this.Divisions, db);
            this.LoadTable(this.Teams, db);
            this.LoadTable(this.Players, db);
            this.LoadTable(this.Calendars, db);
            this.LoadTable(this.CalendarEvents, db);
            this.LoadTable(this.Fixtures, db);
            this.LoadTable(this.Notifications, db);
            this.LoadTable(this.RecruitmentAds, db);
            this.LoadTable(this.RecruitmentAdResponses, db);
            this.LoadTable(this.Injuries, db);
            this.LoadTable(this.TeamStats, db);
            this.LoadTable(this.Trophies, db);
            // Upgrades and training slots pass loadOrCreate as true to their serializer; all other
            // tables pass false.
            this.LoadTable(this.Upgrades, db, true);
            this.LoadTable(this.TrainingSlots, db, true);

            // Link passes turn stored foreign-key IDs back into object references, for example a
            // player entity with TeamID 7 makes Teams[7].AddPlayer(player).
            this.Link<Player, PlayerDatabaseEntity, Team>(
                p => p.TeamID,
                (p, t) => t.AddPlayer(p));

            this.Link<Team, TeamDatabaseEntity, Division>(
                t => t.DivisionID,
                (t, d) => d.AddTeam(t));

            this.Link<Division, DivisionDatabaseEntity, League>(
                d => d.LeagueID,
                (d, l) => l.AddDivision(d));
                
            this.Link<CalendarEvent, CalendarEventDatabaseEntity, Calendar>(
                c => c.CalendarID, 
                (e, c) => c.AddEvent(e));

            // A fixture is linked several times: to its calendar event, its home and away teams,
            // and its competition.
            this.Link<Fixture, FixtureDatabaseEntity, CalendarEvent>(
                c => c.CalendarEventID,
                (f, e) => e.SetCalendarEventArgs(f));

            this.Link<Fixture, FixtureDatabaseEntity, Team>(
                c => c.HomeTeamID,
                (f, t) => f.HomeTeam = t);

            this.Link<Fixture, FixtureDatabaseEntity, Team>(
                c => c.AwayTeamID,
                (f, t) => f.AwayTeam = t);

            // Only league fixtures are attached to the division; a fixture of another match type
            // still gets its teams and event, but no division.
            this.Link<Fixture, FixtureDatabaseEntity, Division>(
                c => c.CompetitionID,
                (f, d) =>
                    {
                        if (f.CompetitionType == MatchType.League) { d.AddFixture(f); }
                    });

            this.Link<User, UserDatabaseEntity, Player>(
                c => c.PlayerID, 
                (u, p) => u.SetPlayer(p));

            this.Link<User, UserDatabaseEntity, Team>(
                c => c.TeamID, 
                (u, t) => u.SetTeam(t));

            this.Link<Notification, NotificationDatabaseEntity, Player>(
                nde => nde.PrimaryPlayerID,
                (n, p) => n.PrimaryPlayer = p);

            this.Link<InjuryModel, InjuryDatabaseEntity, Player>(
                injuryDb => injuryDb.PlayerID,
                (i, p) => p.AddInjury(i));

            this.Link<RecruitmentAdResponse, RecruitmentAdResponseDatabaseEntity, RecruitmentAd>(
                r => r.AdID,
                (r, a) => a.AddResponse(r));

            this.Link<RecruitmentAdResponse, RecruitmentAdResponseDatabaseEntity, Player>(
                r => r.PlayerID,
                (r, p) => r.Player = p);

            // The null checks inside this handler and the next one repeat the check Link already
            // makes before calling a handler.
            this.Link<TeamStats, TeamStatsDatabaseEntity, Team>(
                dbStats => dbStats.TeamID,
                (stats, team) =>
                    {
                        if (team != null)
                        {
                            stats.Team = team;
                            team.TeamStats = stats;
                        }
                    });

            this.Link<Trophy, TrophyDatabaseEntity, Team>(
                trophyDB => trophyDB.TeamID,
                (trophy, team) =>
                    {
                        if (team != null)
                        {
                            trophy.TeamID = team.ID;
                        }
                    });

            this.Link<TrainingSlot, TrainingSlotDatabaseEntity, Player>(
                ts => ts.PlayerID,
                (ts, p) => ts.Player = p);

            this.Link<TrainingSlot, TrainingSlotDatabaseEntity, Upgrade>(
                ts => ts.UpgradeID,
                (ts, u) => ts.Upgrade = u);

            // The first user row is taken as the player's user; an empty Users table throws here.
            this.User = this.Users.AllModels[0];

            // Adds back any upgrade that the config defines but the save lacks, so later code can
            // rely on one Upgrade per configured ID.
            foreach (var upgradeId in UpgradeConfig.All.Keys)
            {
                if (!this.Upgrades.AllModels.Exists(u => u.UpgradeID == upgradeId))
                {
                    this.Upgrades.Add(new Upgrade { UpgradeID = upgradeId });
                }
            }

            // A slot counts as present when any slot already has the same index and stat; only
            // missing (stat, index) pairs among the three per coach are created.
            foreach (var upgradeId in UpgradeConfig.Coaches.Keys)
            {
                var coachType = UpgradeConfig.CoachToStats[upgradeId];

                for (var i = 0; i < 3; i++)
                {
                    if (!this.TrainingSlots.AllModels.Any(t => t.SlotIndex == i && t.Stat == coachType))
                    {
                        this.TrainingSlots.Add(
                            new TrainingSlot
                                {
                                    Stat = coachType,
                                    Upgrade =
                                        this.Upgrades.AllModels.FirstOrDefault(
                                            u => u.UpgradeID == upgradeId),
                                    SlotIndex = i
                                });
                    }
                }
            }

            // Migrations run after the backfill, so they see the full set of upgrades and training
            // slots.
            this.migrations.ForEach(m=>m.Invoke(this));

            // LastSelectedTeam is a CSV of player IDs kept on the user's database entity; each ID
            // is resolved through the Players table indexer to rebuild the selected team.
            var teamIds = ((UserDatabaseEntity)this.Users.DatabaseEntities[this.User]).LastSelectedTeam;
            var lastSelectedIds = RandomUtils.FromCSVInt(teamIds);
            this.User.SetSelectedTeam(lastSelectedIds.Select(pId => this.Players[pId]).ToList());

            // Like the user, the league and the calendar are taken as the first row of their
            // tables.
            this.League = this.Leagues.AllModels[0];
            this.Calendar = this.Calendars.AllModels[0];

            this.User.Team.IsUserTeam = true;

            // Save is hooked to currency changes again, because the loaded User is a different
            // object from any earlier one.
            this.User.OnCurrencyChanged += (amount, reason) => this.Save();

            db.Close();
        }

        /// <summary>
        /// Writes every table back to the file, with each table's deletions following its writes,
        /// all inside one transaction.
        /// </summary>
        public void Save()
        {
            var db = new DatabaseConnection(DATABASE_NAME, SQLiteOpenFlags.ReadWrite, false).Connection;

            // opening a transaction means we do not write to file multiple times
            db.BeginTransaction();
            // Leagues, divisions, teams and players are written before the types that refer to
            // them, and training slots are written last, after their upgrades.
            this.SaveTable<League>(db);
            this.SaveTable<Division>(db);
            this.SaveTable<Team>(db);
            this.SaveTable<Player>(db);
            this.SaveTable<Calendar>(db);
            this.SaveTable<CalendarEvent>(db);
            this.SaveTable<Fixture>(db);
            this.SaveTable<User>(db);
            this.SaveTable<Notification>(db);
            this.SaveTable<RecruitmentAd>(db);
            this.SaveTable<RecruitmentAdResponse>(db);
            this.SaveTable<TeamStats>(db);
            this.SaveTable<Trophy>(db);
            // Healed injuries are deleted from the file and removed from memory before the injury
            // table is written, so they are not written back.
            this.ClearInjuries(db);
            this.SaveTable<InjuryModel>(db);
            this.SaveTable<Upgrade>(db);
            this.SaveTable<TrainingSlot>(db);
            
            db.Commit();
            db.Close();

            // The current references are re-read from the first row of each table after the
            // commit.
            this.League = this.Leagues.AllModels[0];
            this.Calendar = this.Calendars.AllModels[0];
            this.User = this.Users.AllModels[0];
        }

        /// <summary>
        /// The table is chosen by the model's runtime type, not by TModel, so an instance of a
        /// subclass needs a table of its own.
        /// </summary>
        public void AddModel<TModel>(TModel model) where TModel : IModel
        {
            var table = this.tables[model.GetType()];
            table.Add(model);
        }

        /// <summary>
        /// Adds each model in turn through AddModel; an empty sequence adds nothing.
        /// </summary>
        public void AddModels<TModel>(IEnumerable<TModel> models) where TModel : IModel
        {
            foreach (var model in models)
            {
                this.AddModel(model);
            }
        }

        /// <summary>
        /// An injury with DaysLeft 0 or below counts as healed; it is deleted by ID in the file and
        /// then removed from the in-memory list.
        /// </summary>
        private void ClearInjuries(SQLiteConnection db)
        {
            foreach (var injury in this.Injuries.AllModels)
            {
                if (injury.DaysLeft <= 0)
                {
                    db.Delete<InjuryDatabaseEntity>(injury.ID);
                }
            }
            this.Injuries.AllModels.RemoveAll(injury => injury.DaysLeft <= 0);
        }

        private void WipeTable<TModel>(SQLiteConnection db) where TModel : IModel
        {
            db.DeleteAll<TModel>();
        }

        /// <summary>
        /// Writes each model through the type's serializer, records the returned entity, then
        /// deletes the entities queued in ToDelete.
        /// </summary>
        private void SaveTable<TModel>(SQLiteConnection db) where TModel : IModel
        {
            var type = typeof(TModel);
            var serializer = this.serializers[type];
            var table = (Table<TModel>)this.tables[type];

            foreach (var model in table.AllModels)
            {
                // A model is new when its ID has no value before InsertOrReplace; only such models
                // are passed to table.Add again afterwards.
                var isNew = !model.ID.HasValue;

                var dbEntity = serializer.InsertOrReplace(model, db);
                if (isNew)
                {
                    table.Add(model);
                }

                // The returned entity replaces the stored one for every model, so Load's Link
                // passes and the LastSelectedTeam lookup read up-to-date foreign keys.
                table.DatabaseEntities[model] = dbEntity;
            }

            // Null entries in ToDelete are skipped, and the queue is emptied afterwards so each
            // entity is deleted only once.
            foreach (var dbEntity in table.ToDelete)
            {
                if (dbEntity != null)
                {
                    db.Delete(dbEntity);
                }
            }

            table.ToDelete.Clear();
        }

        /// <summary>
        /// Reads every row of the type through its serializer and adds each key and value pair to
        /// the in-memory table.
        /// </summary>
        private void LoadTable<TModel>(Table<TModel> table, SQLiteConnection db, bool loadOrCreate = false) where TModel : IModel
        {
            var type = typeof(TModel);
            var serializer = (Serializer<TModel>)this.serializers[type];
            var pairs = serializer.DeserializeAll(db, loadOrCreate);

            foreach (var kvPair in pairs)
            {
                table.Add(kvPair.Key, kvPair.Value);
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a second table for the same type, so each model type has
        /// exactly one table.
        /// </summary>
        private Table<TModel> CreateTable<TModel>() where TModel : IModel
        {
            var table = new Table<TModel>();
            this.tables.Add(typeof(TModel), table);
            return table;
        }

        /// <summary>
        /// For each model in TModel's table, reads a foreign ID from its stored database entity and
        /// passes the model and the TForiegnObject it names to handler.
        /// </summary>
        private void Link<TModel, TDatabaseEntity, TForiegnObject>(
            Func<TDatabaseEntity, int?> foreignKeySelector,
            Action<TModel, TForiegnObject> handler)
            where TModel : IModel
            where TForiegnObject : IModel
        {
            var primaryTable = (Table<TModel>)this.tables[typeof(TModel)];
            foreach (var primaryObject in primaryTable.AllModels)
            {
                // The cast to TDatabaseEntity fails if the entity stored for this model is of
                // another type.
                var de = (TDatabaseEntity)primaryTable.DatabaseEntities[primaryObject];
                var foreignId = foreignKeySelector(de);
                // A null foreign ID means there is no reference, and the model is skipped.
                if (foreignId != null)
                {
                    var foreignTable = (Table<TForiegnObject>)this.tables[typeof(TForiegnObject)];
                    var foreignObject = foreignTable[foreignId.Value];
                    // The handler runs only when the foreign table returns a non-null object for
                    // the ID.
                    if (foreignObject != null)
                    {
                        handler(primaryObject, foreignObject);
                    }
                }
            }
        }
    }
}
