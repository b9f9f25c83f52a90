/*
 * Declares, in one part of a partial view class, two private enums whose members each hold a
 * distinct power of two, starting at 2 rather than 1.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using ListView = Xamarin.Forms.ListView;

namespace WelneRel.Forms.Views
{
    public partial class ExerciseListFragment : MaskedContentView
    {
        private enum Difficulty : int
        { 
            Easy = 2,
            Moderate = 4,
            Hard = 8,
            Difficult = 16,
            /// <summary>
            /// All is its own bit, 32, not the union 30 (2+4+8+16) of the four levels above.
            /// </summary>
            All = 32,
        }

        private enum Stat : int
            {
            ReactionTime = 2,
            Balance = 4,
            Speed = 8,
            Coordination = 16,
            Strength = 32,
            Agility = 64,
            /// <summary>
            /// Likewise, All is 128 rather than 126, the sum of the six stats.
            /// </summary>
            All = 128,
        }
    }
}
