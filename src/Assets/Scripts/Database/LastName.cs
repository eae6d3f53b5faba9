/*
 * Row type holding one last name read from the content database.
 */
namespace Assets.Scripts.Database
{
    public class LastName
    {
        public string Name { get; set; }

        public LastName()
        {
        }
    }
}
