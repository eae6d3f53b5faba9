namespace Assets.Scripts.Database
{
    public class LastName
    {
        public string Name { get; private set; }

        public LastName()
        {
        }
    }
}
