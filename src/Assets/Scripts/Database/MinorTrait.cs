/*
 * Row type for a minor trait described by a single text string. SQLite assigns the ID on insert.
 */
using SQLite;
using Assets.Scripts.Database;
using Assets.Scripts.Models;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Database
{
    public class MinorTrait
    {
        public MinorTrait()
        {
        }

        public MinorTrait(string text)
        {
            this.Text = text;
        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; set; }

        public string Text { get; set; }


    }
}
