/*
 * Row type holding one first name read from the content database.
 */
namespace Assets.Scripts.Database
{
    public class FirstName
    {
        public string Name { get; set; }

        public FirstName()
        {
        }
    }
}
