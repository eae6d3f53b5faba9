-- Game content database. Build with: sqlite3 TestContent.db < TestContent.sql
-- Table names equal the C# class names; column names equal the C# property names.
PRAGMA foreign_keys = OFF;
BEGIN TRANSACTION;

DROP TABLE IF EXISTS Occupation;
DROP TABLE IF EXISTS PlayerTemplate;
DROP TABLE IF EXISTS FirstName;
DROP TABLE IF EXISTS LastName;
DROP TABLE IF EXISTS PremadeTeam;
DROP TABLE IF EXISTS PremadePlayer;
DROP TABLE IF EXISTS MajorTrait;
DROP TABLE IF EXISTS MinorTrait;
DROP TABLE IF EXISTS Nickname;
DROP TABLE IF EXISTS Injury;
DROP TABLE IF EXISTS TeamName;
DROP TABLE IF EXISTS GameText;
DROP TABLE IF EXISTS MatchText;

CREATE TABLE Occupation (ID INTEGER PRIMARY KEY, Name TEXT UNIQUE);
CREATE TABLE PlayerTemplate (ID INTEGER PRIMARY KEY, Name TEXT UNIQUE, Goalkeeping INTEGER, Stamina INTEGER,
    Shooting INTEGER, Tackling INTEGER, Dribbling INTEGER, Passing INTEGER, Variance INTEGER);
CREATE TABLE FirstName (Name TEXT NOT NULL);
CREATE TABLE LastName (Name TEXT NOT NULL);
CREATE TABLE PremadeTeam (ID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE PremadePlayer (ID INTEGER PRIMARY KEY, FirstName TEXT, LastName TEXT, Template INTEGER,
    Occupation TEXT, Age INTEGER, Nickname TEXT, TeamID INTEGER);
CREATE TABLE MajorTrait (ID INTEGER PRIMARY KEY, Name TEXT, Description TEXT, IconName TEXT, AssociatedStat TEXT,
    AssociatedStatMinValue INTEGER, ChanceAtLowerLimit INTEGER, ChanceAtUpperLimit INTEGER);
CREATE TABLE MinorTrait (ID INTEGER PRIMARY KEY, Text TEXT);
CREATE TABLE Nickname (Name TEXT, Type TEXT, Link TEXT, Parameter TEXT, Operator TEXT);
CREATE TABLE Injury (ID INTEGER PRIMARY KEY NOT NULL, Name TEXT UNIQUE NOT NULL, Length INTEGER NOT NULL,
    MatchInjury INTEGER NOT NULL);
CREATE TABLE TeamName (Name TEXT NOT NULL);
CREATE TABLE GameText (Title TEXT, Body TEXT, Type TEXT);
CREATE TABLE MatchText ("Key" TEXT NOT NULL, "Value" TEXT NOT NULL);

INSERT INTO Occupation (ID, Name) VALUES
 (1, 'Plumber'), (2, 'Electrician'), (3, 'Teacher'), (4, 'Nurse'), (5, 'Doctor'), (6, 'Postman'),
 (7, 'Accountant'), (8, 'Chef'), (9, 'Taxi Driver'), (10, 'Builder'), (11, 'Student'), (12, 'Farmer'),
 (13, 'Shop Assistant'), (14, 'Mechanic'), (15, 'Librarian'), (16, 'Firefighter');

-- Stats 20-80, small Variance.
INSERT INTO PlayerTemplate (ID, Name, Goalkeeping, Stamina, Shooting, Tackling, Dribbling, Passing, Variance) VALUES
 (1, 'All-Rounder', 30, 50, 45, 45, 45, 45, 8),
 (2, 'Striker',     20, 50, 65, 25, 55, 40, 8),
 (3, 'Defender',    25, 55, 25, 65, 35, 45, 8),
 (4, 'Goalkeeper',  65, 45, 20, 35, 20, 40, 7),
 (5, 'Playmaker',   20, 50, 40, 35, 50, 65, 8),
 (6, 'Winger',      20, 65, 45, 25, 65, 45, 8),
 (7, 'Grafter',     25, 70, 30, 55, 35, 40, 6),
 (8, 'Sunday Legend', 40, 35, 55, 40, 40, 50, 10);

INSERT INTO FirstName (Name) VALUES
 ('Adam'), ('Ben'), ('Callum'), ('Dan'), ('David'), ('Eddie'), ('Frank'), ('Gary'), ('Harry'), ('Ian'),
 ('Jack'), ('James'), ('Kevin'), ('Lee'), ('Liam'), ('Mark'), ('Matt'), ('Neil'), ('Oliver'), ('Paul'),
 ('Pete'), ('Rob'), ('Ryan'), ('Sam'), ('Scott'), ('Steve'), ('Tom'), ('Tony'), ('Vince'), ('Will'),
 ('Alfie'), ('Barry'), ('Carl'), ('Dean'), ('Ellis'), ('Gavin'), ('Jamie'), ('Keith'), ('Martin'), ('Nathan'),
 ('Owen'), ('Ray'), ('Simon'), ('Terry'), ('Wayne');

INSERT INTO LastName (Name) VALUES
 ('Smith'), ('Jones'), ('Taylor'), ('Brown'), ('Williams'), ('Wilson'), ('Johnson'), ('Davies'), ('Robinson'), ('Wright'),
 ('Thompson'), ('Evans'), ('Walker'), ('White'), ('Roberts'), ('Green'), ('Hall'), ('Wood'), ('Jackson'), ('Clarke'),
 ('Patel'), ('Hughes'), ('Edwards'), ('Turner'), ('Hill'), ('Moore'), ('Cooper'), ('Ward'), ('Morris'), ('King'),
 ('Baker'), ('Harris'), ('Lewis'), ('Marsh'), ('Parker'), ('Price'), ('Bennett'), ('Fletcher'), ('O''Brien'), ('MacLeod'),
 ('McDonald'), ('Shaw'), ('Chapman'), ('Fox'), ('Griffin');

-- PremadeTeam and PremadePlayer intentionally empty.

INSERT INTO MajorTrait (ID, Name, Description, IconName, AssociatedStat, AssociatedStatMinValue, ChanceAtLowerLimit, ChanceAtUpperLimit) VALUES
 (1, 'Benchwarmer', 'Gets their energy back quickly while sitting on the bench.', 'benchwarmer', 'Banter', 50, 5, 25),
 (2, 'Iron Lungs', 'Hardly tires when told to work hard.', 'iron_lungs', 'Stamina', 55, 10, 40),
 (3, 'Second Wind', 'Finds fresh legs late in the game.', 'second_wind', 'Stamina', 45, 5, 30);

INSERT INTO MinorTrait (ID, Text) VALUES
 (1, 'Always first to the bar'), (2, 'Never washes their kit'), (3, 'Brings oranges for half time'),
 (4, 'Talks through every match'), (5, 'Late for everything'), (6, 'Loves a long throw'),
 (7, 'Wears gloves in summer'), (8, 'Knows every rule by heart'), (9, 'Sings in the shower'),
 (10, 'Drives the team minibus'), (11, 'Has a lucky pair of socks'), (12, 'Shouts for every ball'),
 (13, 'Ties laces twice'), (14, 'Keeps a spare pair of boots');

-- Type/Operator pairings: FirstName/LastName/Occupation use ==, != or Contains;
-- Stat uses > or < with Link = stat name and an integer Parameter; Trait uses Parameter = trait name;
-- any other Type always matches.
INSERT INTO Nickname (Name, Type, Link, Parameter, Operator) VALUES
 ('Doc', 'Occupation', '', 'Doctor', '=='),
 ('Sparky', 'Occupation', '', 'Electrician', '=='),
 ('Chef', 'Occupation', '', 'Chef', '=='),
 ('Smudger', 'LastName', '', 'Smith', '=='),
 ('Big Mac', 'LastName', '', 'Mac', 'Contains'),
 ('Davo', 'FirstName', '', 'David', '=='),
 ('Tommo', 'FirstName', '', 'Tom', 'Contains'),
 ('Rocket', 'Stat', 'Shooting', '60', '>'),
 ('The Wall', 'Stat', 'Goalkeeping', '60', '>'),
 ('Slowcoach', 'Stat', 'Stamina', '40', '<'),
 ('Chatterbox', 'Stat', 'Banter', '75', '>'),
 ('Lungs', 'Trait', '', 'Iron Lungs', ''),
 ('Lucky', 'Trait', '', 'Has a lucky pair of socks', ''),
 ('Skipper', 'Any', '', '', ''),
 ('Big Man', 'Any', '', '', '');

INSERT INTO Injury (ID, Name, Length, MatchInjury) VALUES
 (1, 'twisted ankle', 5, 1),
 (2, 'pulled hamstring', 10, 1),
 (3, 'bruised knee', 3, 1),
 (4, 'sore back', 4, 0),
 (5, 'stubbed toe', 2, 0),
 (6, 'bad cold', 3, 0),
 (7, 'groin strain', 7, 1),
 (8, 'sprained wrist', 6, 0);

INSERT INTO TeamName (Name) VALUES
 ('Red Lion FC'), ('The Crown Athletic'), ('Rose and Thistle'), ('Kings Arms United'), ('Dog and Duck'),
 ('Fox and Hounds'), ('White Hart Rovers'), ('Black Horse FC'), ('Royal Oak Wanderers'), ('The Plough'),
 ('Swan Inn Athletic'), ('Bell Ringers FC'), ('Railway Tavern'), ('Green Man Rangers'), ('The Anchor'),
 ('Queens Head FC'), ('Rising Sun United'), ('Wheatsheaf Town'), ('The Bull FC'), ('New Inn Rovers'),
 ('Coach and Horses'), ('Old Mill Athletic'), ('Three Tuns FC'), ('Cross Keys United'), ('Nags Head'),
 ('The Ship Inn'), ('George and Dragon'), ('Half Moon FC'), ('Star Inn Wanderers'), ('The Feathers'),
 ('Cricketers Arms'), ('Golden Lion FC'), ('Blue Boar Town'), ('The Chequers'), ('Eagle and Child'),
 ('Bricklayers Arms'), ('Boot and Shoe FC'), ('The Woolpack'), ('Hare and Hounds'), ('Market Tavern'),
 ('Duke of York FC'), ('Lamb and Flag'), ('The Victoria'), ('Jolly Farmer FC'), ('Sportsman United');

-- Placeholders (TEAM_NAME, PLAYER_NAME, LEAGUE_NAME, ADVERT_TYPE) are replaced as plain text.
-- team_management_help and match_help: the first row's Title is the popup title; Bodies show in row order.
INSERT INTO GameText (Title, Body, Type) VALUES
 ('Welcome!', 'Welcome to TEAM_NAME, PLAYER_NAME! We have entered the LEAGUE_NAME. Pick your players, set your tactics and lead us to glory.', 'welcome_message'),
 ('Match report: win', 'A great result! The lads are celebrating all the way home.', 'win'),
 ('Match report: win', 'Three points in the bag. Keep this going and we will climb the table.', 'win'),
 ('Match report: loss', 'Not our day. Heads up, there is always next week.', 'loss'),
 ('Match report: loss', 'A tough defeat. Time to get back on the training pitch.', 'loss'),
 ('Match report: draw', 'Honours even. A point is better than nothing.', 'draw'),
 ('Advert expired', 'Your ADVERT_TYPE has come down from the noticeboard. Post a new one to find more players.', 'advert_expired'),
 ('Advert expiring', 'Your advert comes down tomorrow. Sign anyone you like before it goes.', 'advert_expiring'),
 ('Running late', 'PLAYER_NAME has sent a message: stuck in traffic, will be there as soon as possible.', 'bail_late'),
 ('Running late', 'PLAYER_NAME overslept and is on the way. Expect a late arrival.', 'bail_late'),
 ('Leaving early', 'PLAYER_NAME has to leave early today for a family party.', 'bail_early'),
 ('Leaving early', 'PLAYER_NAME says they can only stay for part of the match.', 'bail_early'),
 ('New signing', 'PLAYER_NAME has signed for the club. Welcome aboard!', 'player_signed'),
 ('Player released', 'PLAYER_NAME has left TEAM_NAME. Thanks for everything and good luck.', 'player_leaving'),
 ('Season over', 'A steady season. We will go again next year and aim higher.', 'standard_season'),
 ('Promoted!', 'What a season! We are going up a division. The chairman is delighted.', 'promotion'),
 ('Relegated', 'We have gone down a division. Time to regroup and bounce back.', 'relegated'),
 ('Champions!', 'We have won the top league! Nobody will forget this season.', 'won_top_league'),
 ('Kit mix-up', 'PLAYER_NAME turned up to training in the wrong kit again. The squad will not let it go.', 'banter'),
 ('Karaoke night', 'PLAYER_NAME sang three songs at karaoke night. Nobody asked for the third.', 'banter'),
 ('Hair do', 'PLAYER_NAME has a new haircut. Opinions in the changing room are divided.', 'banter'),
 ('Lost keys', 'PLAYER_NAME locked the keys in the minibus. The team walked to the pitch.', 'banter'),
 ('Cake day', 'PLAYER_NAME brought cakes to training. Suddenly everyone is their best friend.', 'banter'),
 ('Team management', 'Drag players onto the pitch to pick your team. Players left off sit on the bench.', 'team_management_help'),
 ('Team management', 'Choose a formation to decide how many play in defence, midfield and attack.', 'team_management_help'),
 ('Team management', 'Keep an eye on energy. Tired players make more mistakes.', 'team_management_help'),
 ('Match help', 'The match plays out live. Watch the commentary to see how it is going.', 'match_help'),
 ('Match help', 'Tap a player to give instructions or bring on a substitute.', 'match_help'),
 ('Match help', 'Momentum swings between the teams. Keep the pressure on when you are on top.', 'match_help'),
 ('Thanks for watching', 'Thanks for watching an advert. It helps keep the game running.', 'advert_info');

-- string.Format arguments per key; '|' splits a line of commentary.
INSERT INTO MatchText ("Key", "Value") VALUES
 ('action_area_summary_away_team_half', '{0} are camped in the {1} half.'),
 ('action_area_summary_away_team_half', '{1} cannot get out of their own half. {0} keep coming.'),
 ('action_area_summary_midfield', 'A real battle in midfield between {0} and {1}.'),
 ('action_area_summary_midfield', 'Neither {0} nor {1} can break through the middle.'),
 ('action_area_summary_home_team_half', '{1} are pushing deep into the {0} half.'),
 ('action_area_summary_home_team_half', '{0} are pinned back by {1}.'),
 ('action_area_summary_end_to_end', 'End to end stuff between {0} and {1}!'),
 ('action_area_summary_end_to_end', 'Chances at both ends as {0} and {1} go for it.'),
 ('balance_summary_even_game', 'Nothing to choose between {0} and {1} so far.'),
 ('balance_summary_even_game', 'An even contest. {0} and {1} are well matched.'),
 ('balance_summary_edging_game', '{0} are just edging this one against {1}.'),
 ('balance_summary_edging_game', '{0} have the slight upper hand over {1}.'),
 ('balance_summary_dominating_game', '{0} are running rings round {1}.'),
 ('balance_summary_dominating_game', '{1} cannot cope with {0} at the moment.'),
 ('game_style_passing_observation', 'Lots of neat passing in this game.'),
 ('game_style_passing_observation', 'Both teams are happy to keep the ball on the floor.'),
 ('game_style_tackling_observation', 'Plenty of hard tackles flying in.'),
 ('game_style_tackling_observation', 'This is a physical game with lots of tackles.'),
 ('game_style_shooting_observation', 'Shots are raining in from everywhere.'),
 ('game_style_shooting_observation', 'Nobody is shy about shooting today.'),
 ('game_style_free_kicks_observation', 'The referee is blowing the whistle a lot.'),
 ('game_style_free_kicks_observation', 'Free kick after free kick in this one.'),
 ('good_passing_observation', '{0} is passing the ball beautifully.'),
 ('good_passing_observation', '{0} keeps finding a teammate.'),
 ('good_dribbling_observation', '{0} is skipping past players with ease.'),
 ('good_dribbling_observation', 'Nobody can get the ball off {0}.'),
 ('giving_ball_away_observation', '{0} keeps giving the ball away.'),
 ('giving_ball_away_observation', '{0} needs to take more care on the ball.'),
 ('poor_shooting_observation', '{0} has left the shooting boots at home.'),
 ('poor_shooting_observation', 'Another wild shot from {0}.'),
 ('good_shooting_observation', '{0} is testing the keeper again and again.'),
 ('good_shooting_observation', '{0} is shooting well today.'),
 ('good_tackling_observation', '{0} is winning every tackle.'),
 ('good_tackling_observation', 'Strong tackling from {0}.'),
 ('poor_tackling_observation', '{0} keeps missing tackles.'),
 ('poor_tackling_observation', '{0} is a step behind in the tackle.'),
 ('player_performance_terrible', '{0} is having a game to forget.'),
 ('player_performance_terrible', 'Nothing is going right for {0}.'),
 ('player_performance_poor', '{0} is struggling today.'),
 ('player_performance_poor', 'A quiet game so far for {0}.'),
 ('player_performance_good', '{0} is playing well.'),
 ('player_performance_good', '{0} is having a solid game.'),
 ('player_performance_amazing', '{0} is the best player on the pitch!'),
 ('player_performance_amazing', 'What a game {0} is having!'),
 ('team_good_passing_observation', '{0} are passing it around nicely.'),
 ('team_good_passing_observation', 'Great teamwork from {0}.'),
 ('team_poor_passing_observation', '{0} cannot string two passes together.'),
 ('team_poor_passing_observation', 'Sloppy passing from {0}.'),
 ('team_getting_stuck_in_observation', '{0} are really getting stuck in.'),
 ('team_getting_stuck_in_observation', '{0} are winning the ball back all over the pitch.'),
 ('match_event_shot_on_target', '{0} shoots!|It is on target!'),
 ('match_event_shot_on_target', '{0} gets a shot away for {2}.'),
 ('match_event_shot_off_target', '{0} shoots... but it goes wide.'),
 ('match_event_shot_off_target', '{0} blazes it over the bar.'),
 ('match_event_save', 'Great save by {0}!'),
 ('match_event_save', '{0} keeps it out for {2}.'),
 ('match_event_tackle', '{0} wins the ball from {1}.'),
 ('match_event_tackle', 'A strong tackle from {0}.'),
 ('match_event_interception', '{0} reads it well and cuts out the pass.'),
 ('match_event_interception', '{0} steps in to win it back for {2}.'),
 ('match_event_dribble', '{0} skips past {1}.'),
 ('match_event_dribble', '{0} runs at the {3} defence.'),
 ('match_event_yellow_card', '{0} goes into the book.'),
 ('match_event_yellow_card', 'Yellow card for {0} after a late one on {1}.'),
 ('match_event_second_yellow_card', 'A second yellow for {0}!|{2} are down a player.'),
 ('match_event_red_card', 'Red card! {0} is sent off.'),
 ('match_event_red_card', '{0} sees red for a wild challenge on {1}.'),
 ('match_event_referee_let-off', '{0} goes in late on {1}, but the referee waves play on.'),
 ('match_event_referee_let-off', '{0} gets away with one there.'),
 ('match_event_pass', '{0} passes to {1}.'),
 ('match_event_pass', '{0} finds {1} with a neat ball.'),
 ('banter', '{0} has a cheeky word with {1}.'),
 ('banter', '{0} makes a joke about the boots {1} is wearing.');

COMMIT;
