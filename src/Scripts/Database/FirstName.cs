namespace Assets.Scripts.Database
{
    public class FirstName
    {
        public string Name { get; private set; }

        public FirstName()
        {
        }
    }
}
