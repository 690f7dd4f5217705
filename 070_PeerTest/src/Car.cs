/*
 * Holds one car's make, model and year for the grouped list.
 */
namespace PeerTest
{
    public class Car
    {
        public string Make { get; set; }
        public string Model { get; set; }
        public int Year { get; set; }
    }
}
