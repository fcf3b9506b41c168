/*
 * Builds the address question of the survey, which collects the requester's and the building's
 * address, contact data, a building image and two weather values. Validate clears old error
 * markers and checks each ZIP against ZipWeatherDataConverter and the email format. It also fills
 * a missing DailyTempFigure from the master catalog and copies the requester address into an empty
 * building address. QuestionDataChanged sets the image buttons to match the stored image and looks
 * up weather values for the building ZIP, or for the requester ZIP when the building ZIP is empty.
 * QuestionAddress holds the values and raises a change notification on each set, and for XML it
 * stores the image as a byte array.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Prideno.Source.Utility.Validator;
using Prideno.Source.Utility.License;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
/// <summary>
/// Interaction logic for CtQuestionAddress.xaml
/// </summary>
//=====================================================================

public partial class CtQuestionAddress : CtAbstractQuestion
{
    /// <summary>
    /// Holds exactly the boxes that Validate can mark, so each marker from an earlier run is
    /// cleared before the new checks begin.
    /// </summary>
    private TextBox[]   m_dirInputFields;

//---------------------------------------------------------

public CtQuestionAddress(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.Address, questionNumber, new QuestionAddress())
{
    InitializeComponent();

    // Felder, deren Fehlermarkierung bei jeder Prüfung zurückgesetzt wird
    //------------------------------
    m_dirInputFields = new TextBox[] {tbRequesterZip, tbBuildingZip,
                                      tbRequesterEmail};
}

//=========================================================

public override void ResetQuestionData()
{
    // A fresh QuestionAddress has empty strings, zero weather values and the white dummy image.
    QuestionData        = new QuestionAddress();
}

//---------------------------------------------------------

public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
{
    // The constructor passes a new QuestionAddress to the base, and nothing in this method copies
    // the current QuestionData into the new control.
    return new CtQuestionAddress(moduleSurvey, QuestionNumber);
}

//---------------------------------------------------------

public override bool Validate(bool hasValidationRuleError)
{
    // A rule error reported by the caller makes the result false, whatever the field checks below
    // find.
    bool validateState = !hasValidationRuleError;

//  Überflüssige Fehlermarkierungen löschen:

    foreach (TextBox tbx in m_dirInputFields)
    {
        // Any box for which ResetValidationErrorMarker returns false also fails the check.
        if (!ValidationHelper.ResetValidationErrorMarker(tbx))
        {
            validateState = false;
        }
    }


    // Sicherheitshalber alle Felder auf zulässigen Inhalt prüfen

    var data = (QuestionAddress)QuestionData;
        
    // An empty ZIP is skipped here, and whether it is required is decided only by the final
    // return, which demands the requester ZIP but not the building ZIP.
    if (!string.IsNullOrEmpty(data.RequesterZIP))
    {
        int zip = 0;

        // The converter is consulted only when parsing succeeds. Example: "12a45" fails
        // int.TryParse and gets marked without a lookup.
        if ( (!int.TryParse(data.RequesterZIP, out zip)) ||
             (!ZipWeatherDataConverter.GetInstance().CheckZipValidity(zip)))
        {
            ValidationHelper.SetValidationErrorMarker(tbRequesterZip, rsErrorZip.Text);
            validateState = false;
        }
    }
//------------------        
    if (!string.IsNullOrEmpty(data.BuildingZIP))
    {
        int zip = 0;

        // The building ZIP gets the same check, but being empty does not fail validation.
        if ( (!int.TryParse(data.BuildingZIP, out zip)) ||
             (!ZipWeatherDataConverter.GetInstance().CheckZipValidity(zip)))
        {
            ValidationHelper.SetValidationErrorMarker(tbBuildingZip, rsErrorZip.Text);
            validateState = false;
        }
    }
//----------------
    if (data.DailyTempFigure <= 0.0)
    {
        // A value of zero or below, such as the 0 that QuestionDataChanged writes after a failed
        // lookup, is replaced with the master-catalog default and shown in its box.
        // SunDurationYear gets no such default.
        data.DailyTempFigure = MasterCatalog.GetInstance().MasterCatalogData.DailyTempFigure;
        tbDailyTempFigure.Text = StringX.FormatTDF2(data.DailyTempFigure);
    }
//----------------
    if (  (data.RequesterStreet.Length >  0) && (data.RequesterZIP.Length  >  0) &&
          (data.RequesterCity.Length   >  0) && (data.BuildingStreet.Length < 1) &&
          (data.BuildingZIP.Length     <  1) && (data.BuildingCity.Length   < 1))
    {
        // The copy runs only when all three requester fields have text and all three building
        // fields are empty, so one filled building field stops it. The copied ZIP was already
        // checked above as the requester ZIP.
        data.BuildingStreet = data.RequesterStreet;
        data.BuildingZIP    = data.RequesterZIP;
        data.BuildingCity   = data.RequesterCity;
        tbBuildingStreet.Text = data.BuildingStreet;
        tbBuildingZip.Text    = data.BuildingZIP;
        tbBuildingCity.Text   = data.BuildingCity;
    }
//----------------    
    if (!string.IsNullOrEmpty(data.RequesterEmail))
    {
        // The format is checked only when an email was entered.
        if ( !StringX.IsValidEmailAddress(data.RequesterEmail))
        {
            ValidationHelper.SetValidationErrorMarker(tbRequesterEmail, rsErrorEmail.Text);
            validateState = false;
        }
    }
//----------------
    if (LicenseCheck.IsLiteVersion() && (data.RequesterEmail.Length < 1))
    {
        // In the lite version an empty email fails validation, though no marker is set.
        validateState = false;
    }

//====================================================

    return (validateState &&
            (data.RequesterLastName.Length   > 0) && (data.RequesterFirstName.Length > 0) &&
            (data.RequesterStreet.Length     > 0) && (data.RequesterZIP.Length       > 0) &&
            (data.RequesterCity.Length       > 0));
}

//---------------------------------------------------------

public override void QuestionDataChanged()
{
    var data = (QuestionAddress)QuestionData;

    // The image is shown first, and the buttons below then depend on its size.
    imgBuilding.Source = data.BuildingImage;

    // An image below 10 in height or width counts as no image, so only the create button is shown.
    if ((imgBuilding.Source == null) || (imgBuilding.Source.Height < 10) || (imgBuilding.Source.Width < 10))
    {
        btCreateImage.Visibility = Visibility.Visible;
        btUpdateImage.Visibility = Visibility.Collapsed;
        btRemoveImage.Visibility = Visibility.Collapsed;
    }
    else
    {
        btCreateImage.Visibility = Visibility.Collapsed;
        btUpdateImage.Visibility = Visibility.Visible; 
        btRemoveImage.Visibility = Visibility.Visible;
    }

    bool        done = false;
    // The building ZIP takes precedence, and the requester ZIP is the fallback when the building
    // ZIP is empty.
    string      zip  = (string.IsNullOrEmpty(data.BuildingZIP) ? data.RequesterZIP : data.BuildingZIP);

//----------------

    if (!string.IsNullOrEmpty(zip))
    {
        int zipValue = 0;

        if (int.TryParse(zip, out zipValue))
        {
            WeatherData wData = 
                ZipWeatherDataConverter.GetInstance().GetWeatherData(zipValue);

            // A null result means the converter has no weather data for that ZIP.
            if (wData != null)
            {
                data.DailyTempFigure  = wData.DailyTempFigure;
                data.SunDurationYear  = wData.SunDurationYear;
                tbDailyTempFigure.Text = StringX.FormatTDF2(data.DailyTempFigure);
                tbSunDurationYear.Text = StringX.FormatTDF2(data.SunDurationYear);
                
                done = true;
            }
        }
    }

    // An empty ZIP, a non-numeric ZIP or a failed lookup all reset both values to 0, and Validate
    // later replaces a zero DailyTempFigure with the catalog default.
    if (!done)
    {
        data.DailyTempFigure   = 0.0;
        data.SunDurationYear   = 0.0;
        tbDailyTempFigure.Text = StringX.FormatTDF2(data.DailyTempFigure);
        tbSunDurationYear.Text = StringX.FormatTDF2(data.SunDurationYear);
    }
}

//---------------------------------------------------------

private void btUpdateImage_Click(object sender, RoutedEventArgs e)
{
    System.Drawing.Image im = ImageX.ShowImageLoadDialog(rsActionLoad.Text,
                                 rsImageFileExtensions.Text, ImageX.SizeSmall());

    // A null result from the dialog leaves the stored image unchanged.
    if (im != null)
    {
        BitmapSource src = ImageX.ConvertImageToMediaSource(im);
        // The image is stored in grayscale.
        src              = ImageX.ConvertImageToGrayScaleImage(src);

        var data             = (QuestionAddress)QuestionData;
        data.BuildingImage   = src;
    }
}

//---------------------------------------------------------

private void btRemoveImage_Click(object sender, RoutedEventArgs e)
{
    var data             = (QuestionAddress)QuestionData;
    // Removal stores the same white dummy that a new QuestionAddress starts with, not null.
    data.BuildingImage   = ImageX.CreateWhiteDummyBitmapSource();
}

}   // END_CLASS

//
//

public class QuestionAddress : AbstractQuestionData
{
    /// <summary>
    /// Every string starts empty, so the Length checks in Validate run on fresh data.
    /// </summary>
    private string          m_requesterLastName   = "";
    private string          m_requesterFirstName  = "";
    private string          m_requesterStreet     = "";
    private string          m_requesterZIP        = "";
    private string          m_requesterCity       = "";
    private string          m_requesterPhone      = "";
    private string          m_requesterEmail      = "";
    private string          m_projectDescription  = "";
    private string          m_buildingPart        = "";
    private string          m_buildingStreet      = "";
    private string          m_buildingZIP         = "";
    private string          m_buildingCity        = "";
    /// <summary>
    /// Both weather values start at 0, which Validate and QuestionDataChanged treat as not yet set.
    /// </summary>
    private double          m_dailyTempFigure     = 0.0;
    private double          m_sunDurationYear     = 0.0;
    private BitmapSource    m_buildingImage       = ImageX.CreateWhiteDummyBitmapSource();

//---------------------------------------------------------

public string RequesterLastName
{
    get { return m_requesterLastName; }
    set { m_requesterLastName = value;  OnPropertyChanged("RequesterLastName"); }
}
//------------------

public string RequesterFirstName
{
    get { return m_requesterFirstName; }
    set { m_requesterFirstName = value;  OnPropertyChanged("RequesterFirstName"); }
}
//------------------

public string RequesterStreet
{
    get { return m_requesterStreet; }
    set { m_requesterStreet = value;  OnPropertyChanged("RequesterStreet"); }
}
//------------------

public string RequesterZIP
{
    get { return m_requesterZIP; }
    set { m_requesterZIP = value;  OnPropertyChanged("RequesterZIP"); }
}
//------------------

public string RequesterCity
{
    get { return m_requesterCity; }
    set { m_requesterCity = value;  OnPropertyChanged("RequesterCity"); }
}
//------------------

public string RequesterPhone
{
    get { return m_requesterPhone; }
    set { m_requesterPhone = value;  OnPropertyChanged("RequesterPhone"); }
}
//------------------

public string RequesterEmail
{
    get { return m_requesterEmail; }
    set { m_requesterEmail = value;  OnPropertyChanged("RequesterEmail"); }
}
//------------------

public string ProjectDescription
{
    get { return m_projectDescription; }
    set { m_projectDescription = value;  OnPropertyChanged("ProjectDescription"); }
}
//------------------

public string BuildingPart
{
    get { return m_buildingPart; }
    set { m_buildingPart = value;  OnPropertyChanged("BuildingPart"); }
}
//------------------

public string BuildingStreet
{
    get { return m_buildingStreet; }
    set { m_buildingStreet = value;  OnPropertyChanged("BuildingStreet"); }
}
//------------------

public string BuildingZIP
{
    get { return m_buildingZIP; }
    set { m_buildingZIP = value;  OnPropertyChanged("BuildingZIP"); }
}
//------------------

public string BuildingCity
{
    get { return m_buildingCity; }
    set { m_buildingCity = value;  OnPropertyChanged("BuildingCity"); }
}

//------------------

public double DailyTempFigure
{
    get { return m_dailyTempFigure; }
    set { m_dailyTempFigure = value;  OnPropertyChanged("DailyTempFigure"); }
}
//------------------

public double SunDurationYear
{
    get { return m_sunDurationYear; }
    set { m_sunDurationYear = value;  OnPropertyChanged("SunDurationYear"); }
}
//------------------

[XmlIgnore]
public BitmapSource BuildingImage
{
    // XmlIgnore keeps XmlSerializer from writing this property, so the image is saved only through
    // BuildingImageByteArray.
    get { return m_buildingImage; }
    set { m_buildingImage = value;  OnPropertyChanged("BuildingImage"); }
}
//------------------

[XmlElement("BuildingImageByteArray")]
public byte[] BuildingImageByteArray
{
    // The image is converted again on every read, including each time the serializer writes the
    // object.
    get { return ImageX.ConvertMediaSourceToByteArray(m_buildingImage); }
    // Deserializing sets the image field through this setter. The notification it raises names
    // BuildingImageByteArray, not BuildingImage.
    set { m_buildingImage = ImageX.ConvertByteArrayToMediaSource(value);
                            OnPropertyChanged("BuildingImageByteArray"); }
}
//------------------

}   // END_CLASS

//=====================================================================
}    // EOF namespace
