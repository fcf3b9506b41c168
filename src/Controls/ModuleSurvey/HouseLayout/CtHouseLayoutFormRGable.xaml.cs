/*
 * Gable form whose answer lives in QuestionData.GableTypeR. It fills the inherited
 * HouseLayoutFormGables with its two sub-forms, stores and marks a clicked gable type, and on
 * display re-marks the stored type, sets type B's visibility from the roof style and reports
 * whether a type is stored.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout
{
   public partial class CtHouseLayoutFormRGable : CtHouseLayoutFormGableAbstract
   {

      public CtHouseLayoutFormRGable()
      {
         Initialize();
      }

      public CtHouseLayoutFormRGable( QuestionHouseLayout questionData )
         : base( questionData )
      {
         Initialize();
      }

      private void Initialize()
      {
         // This must run before the array is built, because InitializeComponent assigns the named
         // sub-forms.
         InitializeComponent();
         HouseLayoutFormGables = new CtHouseLayoutFormAbstract[]
         {
            ctHouseLayoutRGableTypeA,
            ctHouseLayoutRGableTypeB
         };
      }

      //
      // Event handlers
      //

      protected override void HandleRadioButtonA_Click( GableTypes gableType )
      {
         MarkGableType( QuestionData.GableTypeR = gableType );
      }

      //
      // Public methods
      //

      public override bool DisplayGables( RoofStyles roofStyle )
      {
         MarkGableType( QuestionData.GableTypeR );
         // HipRoof passes false here, and every other roof style passes true.
         SetGableVisibility( rbFormRGableTypeB, GableTypes.GableTypeB, roofStyle != RoofStyles.HipRoof );

         return QuestionData.GableTypeR != GableTypes.None;
      }

   }
}
