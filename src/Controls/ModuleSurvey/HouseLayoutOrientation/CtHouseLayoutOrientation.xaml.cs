/*
 * A WPF user control that shows one of three house floor-plan forms (R, L, U) with a compass rose
 * that rotates to the chosen orientation. Initialize looks up the layout and orientation questions
 * and subscribes to their changes. Each change updates the visible form or the rose, then raises
 * LayoutOrOrientationChange. Wall, roof and geometry queries go to the form that matches the
 * layout question, using the current orientation folded to four main points. Until Initialize
 * finds a layout question, most queries return null, an empty array or a default.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayoutOrientation
{
	/// <summary>
	/// Interaction logic for CtHouseLayoutOrientation.xaml
	/// </summary>
	public partial class CtHouseLayoutOrientation : UserControl
	{
		/// <summary>
		/// Re-raised for a wall click on any of the three forms, with the original sender kept.
		/// </summary>
		public event MouseButtonEventHandler WallMouseDown;
		/// <summary>
		/// Raised after the layout or orientation question changes, once this control has updated
		/// its visuals.
		/// </summary>
		public event PropertyChangedEventHandler LayoutOrOrientationChange;

		private CtQuestionHouseLayout m_questionHouseLayout = null;
		private CtQuestionHouseOrientation m_questionHouseOrientation = null;

		/// <summary>
		/// Built in the constructor as R, L, U; marking and lookups loop over all three, visible or
		/// not.
		/// </summary>
		private CtHouseLayoutFormAbstract[] m_layoutForms;
		/// <summary>
		/// Set as a side effect of each successful GetCurrentHouseLayout lookup.
		/// </summary>
		private CtHouseLayoutFormAbstract m_curLayoutForm;
		/// <summary>
		/// Current orientation as set by SetCompassRose; the enum's numeric value also serves as
		/// the rose angle in degrees.
		/// </summary>
		private PointsOfCompass m_curCompassRoseAngle = PointsOfCompass.None;
		/// <summary>
		/// Angle the next rose animation starts from; it changes only when an animation completes.
		/// </summary>
		private PointsOfCompass m_oldCompassRoseAngle = PointsOfCompass.None;


		public CtHouseLayoutOrientation()
		{
			InitializeComponent();

			m_oldCompassRoseAngle = PointsOfCompass.None;

			m_layoutForms = new CtHouseLayoutFormAbstract[]{
				hlFormR, hlFormL, hlFormU
			};

			// Events
			hlFormR.WallMouseDown += new MouseButtonEventHandler((sender, e) => OnWallMouseDown(sender, e));
			hlFormL.WallMouseDown += new MouseButtonEventHandler((sender, e) => OnWallMouseDown(sender, e));
			hlFormU.WallMouseDown += new MouseButtonEventHandler((sender, e) => OnWallMouseDown(sender, e));
		}

		public void Initialize(CtAbstractQuestion abstractQuestion)
		{
			m_questionHouseLayout = abstractQuestion.FindQuestionByType(typeof(CtQuestionHouseLayout)) as CtQuestionHouseLayout;
			if (m_questionHouseLayout != null)
			{

				// The visible form is updated before the event is raised, so listeners query the
				// new layout.
				m_questionHouseLayout.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
				{
					SetHouseLayout(m_questionHouseLayout);
					OnLayoutOrOrientationChange(
						this, 
						new PropertyChangedEventArgs("LayoutOrOrientationChange")
					);
				});
			}

			m_questionHouseOrientation = abstractQuestion.FindQuestionByType(typeof(CtQuestionHouseOrientation)) as CtQuestionHouseOrientation;
			if (m_questionHouseOrientation != null)
			{

				m_questionHouseOrientation.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
				{
					// Reads the new orientation from the question data and starts the rose
					// animation.
					SetCompassRose(((QuestionHouseOrientation)m_questionHouseOrientation.QuestionData).PointOfCompass);
					OnLayoutOrOrientationChange(
						this,
						new PropertyChangedEventArgs("LayoutOrOrientationChange")
					);
				});
			}
		}

		/// <summary>
		/// Picks the form whose type equals the question's HouseLayoutType; null without a layout
		/// question or a matching form.
		/// </summary>
		public CtHouseLayoutFormAbstract GetCurrentHouseLayout()
		{
			if (m_questionHouseLayout == null) 
			{
				return null;
			}
			QuestionHouseLayout curQ = (QuestionHouseLayout)m_questionHouseLayout.QuestionData;
			foreach(CtHouseLayoutFormAbstract layoutForm in m_layoutForms)
			{
				if(layoutForm.GetHouseLayoutFormType() == curQ.HouseLayoutType )
				{
					m_curLayoutForm = layoutForm;				
					return layoutForm;
				}
			}

			return null;
		}

		/// <summary>
		/// Gives callers an empty array rather than null.
		/// </summary>
		public CtHouseLayoutFormAbstract[] GetLayoutForms()
		{
			if (m_layoutForms == null)
			{
				return new CtHouseLayoutFormAbstract[0];
			}

			return m_layoutForms;
		}

		/// <summary>
		/// Hidden, unlike Collapsed, keeps each form's layout space. Every form gets the gable type
		/// of the selected layout, e.g. with FormL selected all three receive GableTypeL.
		/// </summary>
		public void SetHouseLayout(CtQuestionHouseLayout questionHouseLayout)
		{
			if (questionHouseLayout != null)
			{
				QuestionHouseLayout curQ = (QuestionHouseLayout)m_questionHouseLayout.QuestionData;
				foreach(CtHouseLayoutFormAbstract layoutForm in m_layoutForms)
				{
					layoutForm.Visibility = 
						layoutForm.GetHouseLayoutFormType() == curQ.HouseLayoutType ? 
						Visibility.Visible : Visibility.Hidden;

					switch(curQ.HouseLayoutType)
					{
						case HouseLayoutTypes.FormR:
							layoutForm.GableType = (int)curQ.GableTypeR;
							break;
						case HouseLayoutTypes.FormL:
							layoutForm.GableType = (int)curQ.GableTypeL;
							break;
						case HouseLayoutTypes.FormU:
							layoutForm.GableType = (int)curQ.GableTypeU;
							break;
						default:
							layoutForm.GableType = (int)GableTypes.None;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Hidden forms are marked too, so a form that becomes visible later already shows the
		/// mark.
		/// </summary>
		public void MarkWall(int wallId, bool isMarked)
		{
			foreach (CtHouseLayoutFormAbstract layoutForm in m_layoutForms)
			{
				layoutForm.MarkWall(wallId, isMarked);
			}
		}

		public void MarkAllWalls(bool isMarked)
		{
			foreach (CtHouseLayoutFormAbstract layoutForm in m_layoutForms)
			{
				layoutForm.MarkAllWalls(isMarked);
			}
		}

		public void MarkWallsByPointOfCompass(PointsOfCompass pointOfCompass, bool isMarked)
		{
		    if (m_questionHouseLayout == null) return;

			// Diagonal orientations are folded to North or South before the form picks the walls
			// facing the requested direction.
			PointsOfCompass pointOfCompassByOrientation = NormalizeCompassRoseAngle();

			CtWall[] walls = GetCurrentHouseLayout().GetWallsByPointOfCompass(pointOfCompassByOrientation, pointOfCompass);
			foreach(CtWall wall in walls)
			{
				wall.WallIsGlowing = isMarked;
			}
		}

		public CtWall[] GetWallsByPointOfCompass(PointsOfCompass pointOfCompass) 
		{
			if (m_questionHouseLayout == null) return new CtWall[0];
			PointsOfCompass pointOfCompassByOrientation = NormalizeCompassRoseAngle();
			
			return GetCurrentHouseLayout().GetWallsByPointOfCompass(pointOfCompassByOrientation, pointOfCompass);
		}

		/// <summary>
		/// res[k] holds the position of walls[k] within the form's full wall list. Example: if the
		/// first matching wall is allWalls[2], res[0] = 2. An entry that is never matched stays 0.
		/// </summary>
		public int[] GetWallsIndicesByPointOfCompass(PointsOfCompass pointOfCompass)
		{
			if (m_questionHouseLayout == null) return new int[0];
			CtWall[] allWalls = GetCurrentHouseLayout().GetWalls();
			CtWall[] walls = GetWallsByPointOfCompass(pointOfCompass);
			int[] res = new int[walls.Length];

			for (int i = 0; i < allWalls.Length; i++)
			{
				for (int k = 0; k < walls.Length; k++)
				{
					if (allWalls[i] == walls[k])
					{
						res[k] = i;
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Turns the rotation factor for the current orientation into a roof index: North 0, East
		/// 1, South 2, West 3; any other value gives 0.
		/// </summary>
		public int GetRoofIndexByPointsOfCompass(PointsOfCompass pointOfCompass)
		{
			PointsOfCompass angle = NormalizeCompassRoseAngle();
			PointsOfCompass rotation = (PointsOfCompass)CtHouseLayoutFormAbstract.GetRotationFactor(angle, pointOfCompass);

			switch (rotation)
			{
				case PointsOfCompass.North:
					return 0;
				case PointsOfCompass.South:
					return 2;
				case PointsOfCompass.West:
					return 3;
				case PointsOfCompass.East:
					return 1;
			}

			return 0;
		}

		/// <summary>
		/// Both centre coordinates come from the image width.
		/// </summary>
		public void SetCompassRose(PointsOfCompass pointOfCompass)
		{
			m_curCompassRoseAngle = pointOfCompass;

			RotateTransform rt = new RotateTransform();
			rt.CenterX = imCompassRose.Width / 2;
			rt.CenterY = imCompassRose.Width / 2;

			DoubleAnimation da = new DoubleAnimation();
			// The animation starts from the last completed angle. A change that arrives
			// mid-animation starts from there, not from the angle on screen.
			da.From = (double)m_oldCompassRoseAngle;
			da.To = (double)m_curCompassRoseAngle;
			da.Duration = new Duration(TimeSpan.FromSeconds(1));
			da.AccelerationRatio = 0.33;
			da.DecelerationRatio = 0.2;
			da.Completed += new EventHandler((sender, e) => {
				m_oldCompassRoseAngle = m_curCompassRoseAngle;
			});

			// A new RotateTransform is built on each call, so earlier animations no longer drive
			// the image once it is replaced.
			rt.BeginAnimation(RotateTransform.AngleProperty, da);

			imCompassRose.RenderTransform = rt;
		}

		/// <summary>
		/// True when any gable wall of the current form for this roof style is among the walls
		/// facing the given direction; false without a current form.
		/// </summary>
		public bool IsGableHeadingToPointsOfCompass(PointsOfCompass pointOfCompass, RoofStyles roofStyle)
		{
			if (GetCurrentHouseLayout() == null)
			{
				return false;
			}
			CtWall[] gableWalls = GetCurrentHouseLayout().GetGableWalls(roofStyle);
			CtWall[] walls = GetWallsByPointOfCompass(pointOfCompass);
			
			// Walls are matched by reference.
			var matches =  from leftItem in gableWalls
                		   from rightItem in walls
                		   where leftItem == rightItem
                		   select leftItem;

			return matches.Count() > 0;
		}

		/// <summary>
		/// Order is South, West, North, East, taken from the control's text resources.
		/// </summary>
		public string[] GetPointsOfCompassLabels()
		{
			return new string[]
			{
				rsSouth.Text, rsWest.Text, rsNorth.Text, rsEast.Text
			};
		}

		/// <summary>
		/// Returns 0 without a current form, and logs any exception from the form's calculation and
		/// returns 0.
		/// </summary>
		public double CalculateLayoutArea(double[] wallDimensions, double wallThickness)
		{
			try
			{
				CtHouseLayoutFormAbstract layoutForm = GetCurrentHouseLayout();
				if (layoutForm != null)
				{
					return layoutForm.CalculateLayoutArea(wallDimensions, wallThickness);
				}
				return 0;
			}
			catch (Exception ex)
			{
				LogX.LogError(ex);
				return 0;
			}
		}

        public GeometryCalculator CalculateGeometry(double[] wallDimensions,
                                                  double wallThickness,
                                                  int floorCount,
                                                  double floorHeight,
                                                  double jambWallHeight,
                                                  bool considerCrawlSpace,
                                                  double roofPitch,
                                                  RoofStyles roofStyle,
                                                  GableTypes gableType,
                                                  double[] dormerLengths,
                                                  int[] dormerNumbers)
        {
            // Forwards every parameter unchanged to the form chosen by the layout question.
            return GetCurrentHouseLayout().CalculateGeometry(wallDimensions,
                                                   wallThickness,
                                                   floorCount,
                                                   floorHeight,
                                                   jambWallHeight,
                                                   considerCrawlSpace,
                                                   roofPitch,
                                                   roofStyle,
                                                   gableType,
                                                   dormerLengths,
                                                   dormerNumbers);
        }

        


		public void OnWallMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (this.WallMouseDown != null)
			{
				WallMouseDown(sender, e);
			}
		}

		public void OnLayoutOrOrientationChange(object sender, PropertyChangedEventArgs e)
		{
			if (this.LayoutOrOrientationChange != null)
			{
				LayoutOrOrientationChange(sender, e);
			}
		}

		/// <summary>
		/// NorthEast and NorthWest become North; SouthEast and SouthWest become South; other values
		/// pass through; None without a layout question.
		/// </summary>
		private PointsOfCompass NormalizeCompassRoseAngle() 
		{
			if (m_questionHouseLayout == null) return PointsOfCompass.None;

			PointsOfCompass pointOfCompassByOrientation = m_curCompassRoseAngle;
			if (m_curCompassRoseAngle == PointsOfCompass.NorthEast || m_curCompassRoseAngle == PointsOfCompass.NorthWest)
			{
				pointOfCompassByOrientation = PointsOfCompass.North;
			}

			if (m_curCompassRoseAngle == PointsOfCompass.SouthEast || m_curCompassRoseAngle == PointsOfCompass.SouthWest)
			{
				pointOfCompassByOrientation = PointsOfCompass.South;
			}

			return pointOfCompassByOrientation;
		}
	}
}
