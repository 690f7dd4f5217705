namespace Demo
{
    /// <summary>
    /// The car of an employee: make, colour and model year.
    /// </summary>
    public class Car
    {
        public Car(string make, string color, int year)
        {
            Make = make;
            Color = color;
            Year = year;
        }

        public string Make { get; private set; }
        public string Color { get; private set; }
        public int Year { get; private set; }
    }
}
