/*
 * Gable form like the GableTypeR one, but its answer is QuestionData.GableTypeU and display gates
 * both gable types by roof style. The assignment inside the click handler stores the clicked type
 * and also passes it on, so the mark matches the stored answer.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout
{
   public partial class CtHouseLayoutFormUGable : CtHouseLayoutFormGableAbstract
   {

      public CtHouseLayoutFormUGable()
      {
         Initialize();
      }

      public CtHouseLayoutFormUGable( QuestionHouseLayout questionData )
         : base( questionData )
      {
         Initialize();
      }

      private void Initialize()
      {
         // This must come first, since it assigns the sub-forms that the array lists.
         InitializeComponent();
         HouseLayoutFormGables = new CtHouseLayoutFormAbstract[]
         {
            ctHouseLayoutUGableTypeA,
            ctHouseLayoutUGableTypeB
         };
      }

      //
      // Event handlers
      //

      protected override void HandleRadioButtonA_Click( GableTypes gableType )
      {
         MarkGableType( QuestionData.GableTypeU = gableType );
      }

      //
      // Public methods
      //

      public override bool DisplayGables( RoofStyles roofStyle )
      {
         MarkGableType( QuestionData.GableTypeU );
         // The two checks are independent. For example, HipRoof gives A false and B true,
         // FlatRoofTilted gives A true and B false, and any other style gives both true.
         SetGableVisibility( rbFormUGableTypeA, GableTypes.GableTypeA, roofStyle != RoofStyles.HipRoof );
         SetGableVisibility( rbFormUGableTypeB, GableTypes.GableTypeB, roofStyle != RoofStyles.FlatRoofTilted );

         return QuestionData.GableTypeU != GableTypes.None;
      }

   }
}
