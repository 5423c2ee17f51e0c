namespace Common
{
    /// <summary>
    /// A potion: the ingredients to drop in the pot and the bottle it gives, as BottleList indexes.
    /// </summary>
    public class Recipe
    {
        public int[] ingredients;
        public int result;

        public Recipe(int result, params int[] ingredients)
        {
            this.result = result;
            this.ingredients = ingredients;
        }
    }
}
