/*
 * Wraps one ThermalImage, created in the constructor and held in timg_, behind a public API that
 * turns every failure into the IRApi exception family. Open passes a path to timg_.Open, then
 * rejects the result if the super-resolution outcome is neither SUCCEEDED nor
 * FAILED_NOT_CALCULATED. The properties and getters read or write the matching timg_ members, with
 * range checks on the limit and isotherm setters. Checks that must reach the caller with their own
 * error code are stored in local flags inside each try and thrown after it, so the generic catch
 * cannot rewrap them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using Obbera.IRSoft.Image;
using System.IO;
using Obbera.Library.Measurement;
using Obbera.IRSoft.Base;
using Obbera.IRSoft.Image.Error;

/// \defgroup namespaceAPI Obbera.IRSoft.API namespace.
///
/// This namespace contains the class for using the complete feature range of Thermal Image Files.
/// \{
/// \namespace Obbera::IRSoft::API
/// \ingroup namespaceThermalImage
namespace Obbera
{
    namespace IRSoft
    {
        namespace API
        {
            namespace Image
            {
                /// \class Obbera::IRSoft::API::Image::ThermalImageApi
                /// \ingroup namespaceAPI
                /// \brief Class for using Obbera thermal image files
                ///
                /// With this class all features of the Obbera thermal image can be used.
                ///
                public class ThermalImageApi : IDisposable
                {
                    ///
                    /// Constructor
                    ///
                    /// Thermal image api object creation
                    ///
                    public ThermalImageApi()
                    {
                        // Construction is wrapped so that a failure inside ThermalImage reaches
                        // the caller as IRApiException. Only the caught message text is copied
                        // into the new exception; the original exception object is not attached to
                        // it.
                        try
                        {
                            // This is the only assignment to timg_ in the class, so every later
                            // member works on this one ThermalImage for the lifetime of the
                            // wrapper. The false argument is passed through as it stands.
                            timg_ = new ThermalImage(false);
                        }
                        catch (Exception ex)
                        {
                            // Every rethrow in the class builds its message the same way: the
                            // qualified member name, then ': ', then the caught message. Here the
                            // text starts with
                            // 'Obbera::IRSoft::API::Image::ThermalImageApi::ThermalImageApi: ',
                            // followed by whatever the ThermalImage constructor reported.
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::ThermalImageApi" + ": " + ex.Message);
                        }
                    }

                    /// <summary>
                    /// Called from Dispose(bool) only when its isDisposing argument is false. The
                    /// public Dispose() passes true, so that call path never reaches this method.
                    /// </summary>
                    private void ReleaseUnmanaged()
                    {
                    }

                    /// \fn void ThermalImageApi::Open(System::String^ path)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image file open
                    ///
                    /// \param path Image file path
                    ///
                    public void Open(string path)
                    {
                        // Declared outside the try so the verdict computed from timg_ can be acted
                        // on after the catch blocks. Every catch below rethrows, so the flag is
                        // always assigned when control reaches the check after the try.
                        bool superResolutionFailed;
                        try
                        {
                            // Any exception raised while opening is sorted by type in the catches
                            // below. The specific catches come first, because a catch for
                            // Exception placed earlier would take them all.
                            timg_.Open(path);

                            // True only for results other than the two accepted ones.
                            // FAILED_NOT_CALCULATED gives false and SUCCEEDED gives false, so the
                            // open counts as good. Any other CalculationResult value gives true,
                            // and the open is rejected after the try.
                            superResolutionFailed =
                                timg_.SuperResolutionCalculationResult != SuperResolution.CalculationResult.FAILED_NOT_CALCULATED &&
                                timg_.SuperResolutionCalculationResult != SuperResolution.CalculationResult.SUCCEEDED;
                        }
                        catch (IRImageException ex1)
                        {
                            // IRImageException keeps its IRImageError code in the new
                            // IRApiImageException, so callers can tell image errors apart by code
                            // instead of by parsing the message.
                            throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::Open" + ": " + ex1.Message);
                        }
                        catch (Obbera.IRSoft.Image.Stitching.StitchingException ex2)
                        {
                            // Stitching failures get their own exception type, so callers can
                            // catch them separately without inspecting message text.
                            throw new IRApiStitchingException("Obbera::IRSoft::API::Image::ThermalImageApi::Open" + ": " + ex2.Message);
                        }
                        catch (Obbera.IRSoft.Image.RadialDistorsion.RadialDistorsionException ex3)
                        {
                            // The caught type is spelled RadialDistorsion and the thrown one
                            // RadialDistortion; both names must be used as they stand.
                            throw new IRApiRadialDistortionException("Obbera::IRSoft::API::Image::ThermalImageApi::Open" + ": " + ex3.Message);
                        }
                        catch (Exception ex)
                        {
                            // Anything not matched by the catches above becomes a plain
                            // IRApiException, which carries no error code.
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Open" + ": " + ex.Message);
                        }

                        // Thrown here rather than inside the try, so the catch for Exception above
                        // cannot swallow it and replace the SupResolError code with a generic
                        // IRApiException. Nothing here undoes what timg_.Open did before this
                        // throw.
                        if (superResolutionFailed)
                        {
                            // The message is fixed text, without the qualified-name prefix that
                            // the other throws in this class use.
                            throw new IRApiImageException(
                                IRImageError.SupResolError,
                                "Superresolution error!");
                        }
                    }

                    /// \fn int ThermalImageApi::Width::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image width getter
                    ///
                    /// \return Thermal image width
                    ///
                    public int Width
                    {
                        // Getters catch only Exception. An IRImageException raised while reading
                        // therefore arrives as IRApiException, and its IRImageError code is not
                        // forwarded.
                        get
                        {
                            try
                            {
                                // Reads timg_.Width on every call. The wrapper keeps no copy, so
                                // the value follows whatever image timg_ currently holds.
                                return timg_.Width;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Width::get" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn int ThermalImageApi::Height::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image height getter
                    ///
                    /// \return Thermal image height
                    ///
                    public int Height
                    {
                        get
                        {
                            try
                            {
                                // Read straight from timg_ in the same way as Width, with the same
                                // wrapping of failures.
                                return timg_.Height;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Height::get" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn double ThermalImageApi::Emissivity::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image emissivity getter
                    ///
                    /// \return Emissivity
                    ///
                    /// \fn void ThermalImageApi::Emissivity::set(double value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image emissivity setter
                    ///
                    /// \param value Emissivity
                    ///
                    public double Emissivity
                    {
                        get
                        {
                            try
                            {
                                // Returned as timg_ stores it; this class applies no conversion or
                                // rounding.
                                return timg_.Emissivity;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Emissivity::get" + ": " + ex.Message);
                            }
                        }
                        // Setters catch IRImageException before Exception, so a value rejected by
                        // timg_ keeps its IRImageError code in IRApiImageException. This setter
                        // does no range check of its own and leaves validation to timg_.
                        set
                        {
                            try
                            {
                                // The value is forwarded unchanged; no clamping happens in this
                                // class.
                                timg_.Emissivity = value;
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::Emissivity::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Emissivity::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn double ThermalImageApi::ReflectedTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image reflected temperature getter
                    ///
                    /// \return Reflected temperature
                    ///
                    /// \fn void ThermalImageApi::ReflectedTemperature::set(double value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image reflected temperature setter
                    ///
                    /// \param value Reflected temperature
                    ///
                    public double ReflectedTemperature
                    {
                        get
                        {
                            try
                            {
                                // Returned as timg_ provides it. No unit conversion is applied
                                // here, whatever unit callers use elsewhere.
                                return timg_.ReflectedTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::ReflectedTemperature::get" + ": " + ex.Message);
                            }
                        }
                        // Has the same two-level mapping as the Emissivity setter: image errors
                        // keep their code, and anything else becomes a plain IRApiException.
                        set
                        {
                            try
                            {
                                timg_.ReflectedTemperature = value;
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::ReflectedTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::ReflectedTemperature::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn double ThermalImageApi::Humidity::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image humidity getter
                    ///
                    /// \return Humidity
                    ///
                    /// \fn void ThermalImageApi::Humidity::set(double value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image humidity setter
                    ///
                    /// \param value Humidity
                    ///
                    public double Humidity
                    {
                        get
                        {
                            try
                            {
                                // Read from timg_ without any range or unit handling in this
                                // class.
                                return timg_.Humidity;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Humidity::get" + ": " + ex.Message);
                            }
                        }
                        // Unlike the limit and isotherm setters below, this setter makes no
                        // comparison before writing and relies on timg_ to reject bad values.
                        set
                        {
                            try
                            {
                                timg_.Humidity = value;
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::Humidity::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Humidity::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn System::String^ ThermalImageApi::DeviceName::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image device name getter
                    ///
                    /// \return Device name
                    ///
                    public string DeviceName
                    {
                        get
                        {
                            try
                            {
                                // Passed through as timg_ returns it; this getter adds no handling
                                // for null or empty strings.
                                return timg_.DeviceName;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::DeviceName::get" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn unsigned int ThermalImageApi::SerialNumber::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image serial number getter
                    ///
                    /// \return Serial number
                    ///
                    public uint SerialNumber
                    {
                        get
                        {
                            try
                            {
                                // The public name SerialNumber reads timg_.Serial, so a search for
                                // one name will not find the other.
                                return timg_.Serial;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::SerialNumber::get" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn System::DateTime ThermalImageApi::CreationDateTime::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image creation time getter
                    ///
                    /// \return Creation time
                    ///
                    public DateTime CreationDateTime
                    {
                        get
                        {
                            try
                            {
                                // Backed by timg_.CreationTime. The DateTime is returned as
                                // ThermalImage provides it, with no change to its Kind or time
                                // zone.
                                return timg_.CreationTime;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::CreationDateTime::get" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn int ThermalImageApi::FoV::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image field of view getter
                    ///
                    /// \return Field of view
                    ///
                    public int FoV
                    {
                        get
                        {
                            try
                            {
                                // Returned as the int that timg_ exposes; no scaling is applied
                                // here.
                                return timg_.FoV;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::FoV::get" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn void ThermalImageApi::GetMeasurementRange(float& mmin, float& mmax)
                    /// \ingroup eventsThermalImage
                    /// \brief  Measurement range getter
                    ///
                    /// \param[out] mmin Minimum value of measurement range
                    /// \param[out] mmax Maximum value of measurement range
                    ///
                    public void GetMeasurementRange(ref float mmin, ref float mmax)
                    {
                        // Declared outside the try so the missing-range case can be thrown after
                        // the catch. The catch always rethrows, so hasRange is assigned whenever
                        // the check below runs.
                        bool hasRange;
                        try
                        {
                            hasRange = timg_.HasMeasureRangeData;
                            // Both outputs are written only when the image carries range data;
                            // otherwise mmin and mmax keep the values the caller passed in. For
                            // example, a caller passing 0 and 0 for an image without range data
                            // still holds 0 and 0 when the exception below arrives.
                            if (hasRange)
                            {
                                // The low value is written before the high one. Because these are
                                // ref parameters, if reading MeasureRangeHigh throws, the caller's
                                // mmin has already been overwritten while mmax has not.
                                mmin = timg_.MeasureRangeLow;
                                mmax = timg_.MeasureRangeHigh;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::GetMeasurementRange" + ": " + ex.Message);
                        }

                        // Thrown outside the try, so the catch for Exception does not wrap it.
                        // Callers therefore see NotImplementedException itself, not an IRApi
                        // exception, when the image has no range data.
                        if (!hasRange)
                        {
                            throw new NotImplementedException("Image contains no measurement range");
                        }
                    }

                    /// \fn float ThermalImageApi::MaxScaleTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image maximum scale temperature getter
                    ///
                    /// \return Maximum scale temperature
                    ///
                    /// \fn void ThermalImageApi::MaxScaleTemperature::set(float value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image maximum scale temperature setter
                    ///
                    /// \param value Maximum scale temperature
                    ///
                    public float MaxScaleTemperature
                    {
                        get
                        {
                            try
                            {
                                // Read without any check against MinScaleTemperature or the
                                // measured temperatures.
                                return timg_.MaxScaleTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::MaxScaleTemperature::get" + ": " + ex.Message);
                            }
                        }
                        // Unlike UpperLimitTemperature, this setter makes no comparison against
                        // timg_.MaxTemperature before writing.
                        set
                        {
                            try
                            {
                                timg_.MaxScaleTemperature = value;
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::MaxScaleTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::MaxScaleTemperature::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn float ThermalImageApi::MinScaleTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image minimum scale temperature getter
                    ///
                    /// \return Minimum scale temperature
                    ///
                    /// \fn void ThermalImageApi::MinScaleTemperature::set(float value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image minimum scale temperature setter
                    ///
                    /// \param value Minimum scale temperature
                    ///
                    public float MinScaleTemperature
                    {
                        get
                        {
                            try
                            {
                                // Read straight from timg_ like the maximum scale temperature.
                                return timg_.MinScaleTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::MinScaleTemperature::get" + ": " + ex.Message);
                            }
                        }

                        // Like the MaxScaleTemperature setter, no check is made here against
                        // MinTemperature or against the current maximum scale temperature, so any
                        // ordering rule is left to timg_.
                        set
                        {
                            try
                            {
                                timg_.MinScaleTemperature = value;
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::MinScaleTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::MinScaleTemperature::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn float ThermalImageApi::UpperLimitTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper temperature limit getter
                    ///
                    /// \return Upper temperature limit
                    ///
                    /// \fn float ThermalImageApi::UpperLimitTemperature::set(float value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper temperature limit setter
                    ///
                    /// \param value Upper temperature limit value
                    ///
                    public float UpperLimitTemperature
                    {
                        get
                        {
                            try
                            {
                                return timg_.UpperLimitTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UpperLimitTemperature::get" + ": " + ex.Message);
                            }
                        }
                        // The bound check is done here, before timg_ sees the value. Example with
                        // timg_.MaxTemperature at 120: a value of 120 passes, because the test is
                        // strictly less-than, and is written; 120.5 sets outOfRange and leaves
                        // UpperLimitTemperature unchanged.
                        set
                        {
                            // Starts false, so the check after the try fires only when the
                            // comparison below set it.
                            bool outOfRange = false;
                            try
                            {
                                // MaxTemperature is read inside the try, so a failure while
                                // reading it is wrapped the same way as a failure while writing.
                                if (timg_.MaxTemperature < value)
                                {
                                    outOfRange = true;
                                }
                                else
                                {
                                    // Only this bound is checked; the value is not compared with
                                    // LowerLimitTemperature.
                                    timg_.UpperLimitTemperature = value;
                                }
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::UpperLimitTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UpperLimitTemperature::set" + ": " + ex.Message);
                            }

                            // Raised after the try so the OutOfRangeError code reaches the caller,
                            // instead of being caught by the generic handler and rewrapped without
                            // a code.
                            if (outOfRange)
                            {
                                throw new IRApiImageException(IRImageError.OutOfRangeError, "Value out of range");
                            }
                        }
                    }

                    /// \fn float ThermalImageApi::LowerLimitTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image lower temperature limit getter
                    ///
                    /// \return Lower temperature limit
                    ///
                    /// \fn float ThermalImageApi::LowerLimitTemperature::set(float value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image lower temperature limit setter
                    ///
                    /// \param value Lower temperature limit value
                    ///
                    public float LowerLimitTemperature
                    {
                        get
                        {
                            try
                            {
                                // Read from timg_ with failures wrapped as IRApiException, like
                                // the upper limit.
                                return timg_.LowerLimitTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::LowerLimitTemperature::get" + ": " + ex.Message);
                            }
                        }
                        // Mirrors the upper-limit setter, using timg_.MinTemperature. With
                        // MinTemperature at -20, a value of -20 is accepted and -21 is rejected
                        // with OutOfRangeError, leaving the stored limit as it was.
                        set
                        {
                            bool outOfRange = false;
                            try
                            {
                                // Strict greater-than, so a value equal to MinTemperature passes
                                // and is written.
                                if (timg_.MinTemperature > value)
                                {
                                    outOfRange = true;
                                }
                                else
                                {
                                    timg_.LowerLimitTemperature = value;
                                }
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::LowerLimitTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::LowerLimitTemperature::set" + ": " + ex.Message);
                            }

                            // Thrown outside the try for the same reason as in the upper-limit
                            // setter: the generic catch would otherwise strip the error code.
                            if (outOfRange)
                            {
                                throw new IRApiImageException(IRImageError.OutOfRangeError, "Value out of range");
                            }
                        }
                    }

                    /// \fn float ThermalImageApi::UpperIsoTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper isotherm temperature limit getter
                    ///
                    /// \return Upper isotherm temperature limit
                    ///
                    /// \fn float ThermalImageApi::UpperIsoTemperature::set(float value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper isotherm temperature limit setter
                    ///
                    /// \param value Upper isotherm temperature limit value
                    ///
                    public float UpperIsoTemperature
                    {
                        get
                        {
                            try
                            {
                                // Read from timg_ without checking whether isotherm use is
                                // switched on.
                                return timg_.UpperIsoTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UpperIsoTemperature::get" + ": " + ex.Message);
                            }

                        }
                        // The isotherm upper bound is checked against the same
                        // timg_.MaxTemperature as UpperLimitTemperature, so both share one
                        // ceiling. The value is not compared with LowerIsoTemperature.
                        set
                        {
                            bool outOfRange = false;
                            try
                            {
                                if (timg_.MaxTemperature < value)
                                {
                                    outOfRange = true;
                                }
                                else
                                {
                                    // Written only when the value does not exceed MaxTemperature;
                                    // otherwise the stored isotherm value is left untouched.
                                    timg_.UpperIsoTemperature = value;
                                }
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::UpperIsoTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UpperIsoTemperature::set" + ": " + ex.Message);
                            }

                            // Raised outside the try, so callers receive OutOfRangeError rather
                            // than a generic IRApiException.
                            if (outOfRange)
                            {
                                throw new IRApiImageException(IRImageError.OutOfRangeError, "Value out of range");
                            }
                        }
                    }

                    /// \fn float ThermalImageApi::LowerIsoTemperature::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image lower isotherm temperature limit getter
                    ///
                    /// \return Lower isotherm temperature limit
                    ///
                    /// \fn float ThermalImageApi::LowerIsoTemperature::set(float value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image lower isotherm temperature limit setter
                    ///
                    /// \param value Lower isotherm temperature limit value
                    ///
                    public float LowerIsoTemperature
                    {
                        get
                        {
                            try
                            {
                                return timg_.LowerIsoTemperature;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::LowerIsoTemperature::get" + ": " + ex.Message);
                            }
                        }
                        // Checked against timg_.MinTemperature like LowerLimitTemperature. With
                        // MinTemperature at 0, a value of -0.5 is rejected and 0 is stored.
                        set
                        {
                            bool outOfRange = false;
                            try
                            {
                                if (timg_.MinTemperature > value)
                                {
                                    outOfRange = true;
                                }
                                else
                                {
                                    // Reached only when the value is at or above MinTemperature.
                                    timg_.LowerIsoTemperature = value;
                                }
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::LowerIsoTemperature::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::LowerIsoTemperature::set" + ": " + ex.Message);
                            }

                            // Same post-try throw as the other bounded setters, keeping the
                            // OutOfRangeError code intact.
                            if (outOfRange)
                            {
                                throw new IRApiImageException(IRImageError.OutOfRangeError, "Value out of range");
                            }
                        }
                    }

                    /// \fn bool ThermalImageApi::UseLimits::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper and lower temperature limits usage getter
                    ///
                    /// \return True - upper and lower temperature limits are used
                    /// \return False - upper and lower temperature limits are not used
                    ///
                    /// \fn void ThermalImageApi::UseLimits::set(bool value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper and lower temperature limits usage setter
                    ///
                    /// \param value True - upper and lower temperature limits are used
                    ///              False - upper and lower temperature limits are not used
                    public bool UseLimits
                    {
                        get
                        {
                            try
                            {
                                // Reflects timg_.UseLimits directly; the wrapper keeps no flag of
                                // its own.
                                return timg_.UseLimits;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UseLimits::get" + ": " + ex.Message);
                            }
                        }
                        // This setter has no IRImageException branch, so an image error raised
                        // here reaches the caller as IRApiException without its IRImageError code.
                        set
                        {
                            try
                            {
                                // In this class, setting the flag does not re-check the stored
                                // limits against MinTemperature or MaxTemperature.
                                timg_.UseLimits = value;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UseLimits::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn bool ThermalImageApi::UseIsotherm::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper and lower isotherm temperature limits usage getter
                    ///
                    /// \return True - upper and lower temperature limits are used
                    /// \return False - upper and lower temperature limits are not used
                    ///
                    /// \fn void ThermalImageApi::UseIsotherm::set(bool value)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image upper and lower isotherm temperature limits usage setter
                    ///
                    /// \param value True - upper and lower temperature limits are used
                    ///              False - upper and lower temperature limits are not used
                    ///
                    public bool UseIsotherm
                    {
                        get
                        {
                            try
                            {
                                // The public name UseIsotherm maps to timg_.UseIso.
                                return timg_.UseIso;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UseIsotherm::get" + ": " + ex.Message);
                            }
                        }
                        // Like the UseLimits setter, only the generic catch is present, so error
                        // codes from timg_ are not forwarded.
                        set
                        {
                            try
                            {
                                timg_.UseIso = value;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::UseIsotherm::set" + ": " + ex.Message);
                            }
                        }
                    }

                    /// \fn System::Drawing::Bitmap ThermalImageApi::GetThermalImage(Unit temperatureUnit)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image getter
                    ///
                    /// Function gets thermal image data.
                    ///
                    /// \param temperatureUnit Temperature unit
                    ///
                    /// \return System::Drawing::Bitmap Thermal image
                    ///
                    public Bitmap GetThermalImage(Unit temperatureUnit)
                    {
                        try
                        {
                            // The bitmap is produced by timg_.GetThermalImage with
                            // PictureSettings.TELogoOverIso, the only argument this method passes.
                            // The wrapper keeps no reference to the returned Bitmap.
                            return timg_.GetThermalImage(PictureSettings.TELogoOverIso);
                        }
                        catch (Exception ex)
                        {
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::GetThermalImage" + ": " + ex.Message);
                        }
                    }

                    /// \fn System::Drawing::Bitmap ThermalImageApi::GetThermalImageWithPalette(Unit temperatureUnit)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image with palette getter
                    ///
                    /// Function gets thermal image data extended with palette
                    ///
                    /// \param temperatureUnit Temperature unit
                    ///
                    /// \return System::Drawing::Bitmap Thermal image with palette
                    ///
                    public Bitmap GetThermalImageWithPalette(Unit temperatureUnit)
                    {
                        try
                        {
                            // The unit is forwarded to timg_ together with a false flag, and the
                            // returned bitmap is passed back as is.
                            return timg_.GetThermalImageWithPalette(false, temperatureUnit);
                        }
                        catch (Exception ex)
                        {
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::GetThermalImageWithPalette" + ": " + ex.Message);
                        }
                    }

                    /// \fn System::Drawing::Bitmap ThermalImageApi::GetVisualImage()
                    /// \ingroup eventsThermalImage
                    /// \brief Visual image getter
                    ///
                    /// Function gets visual image data.
                    ///
                    /// \return System::Drawing::Bitmap Visual image
                    ///
                    public Bitmap GetVisualImage()
                    {
                        try
                        {
                            // RealImage is a WPF BitmapImage, which System.Drawing cannot use
                            // directly, so it is re-encoded below into a System.Drawing Bitmap.
                            BitmapImage bimg = timg_.RealImage;
                            // A null RealImage yields null rather than an exception, so callers
                            // must test the result before using it.
                            if (null != bimg)
                            {
                                // The stream is not disposed. A System.Drawing Bitmap built from a
                                // stream needs that stream to stay open for the Bitmap's lifetime,
                                // so it must live as long as the returned Bitmap does.
                                MemoryStream ms = new MemoryStream();

                                // BMP is used as the intermediate format; it is uncompressed, so
                                // the pixels pass through without lossy compression.
                                BitmapEncoder encoder = new BmpBitmapEncoder();

                                // BitmapFrame.Create wraps the source image as the single frame
                                // the encoder writes.
                                encoder.Frames.Add(BitmapFrame.Create(bimg));

                                // Save writes the complete BMP file, header and pixels, into the
                                // memory stream.
                                encoder.Save(ms);

                                // GDI+ decodes the BMP from the stream into a new System.Drawing
                                // Bitmap, which is returned to the caller.
                                return new Bitmap(ms);
                            }
                            else
                            {
                                return null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Encoding or decoding failures are wrapped here too, so a broken
                            // visual image surfaces as IRApiException.
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::GetVisualImage" + ": " + ex.Message);
                        }
                    }

                    /// \fn float ThermalImageApi::GetTemperature(int x, int y)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image temperature getter
                    ///
                    /// \param x X Position of temperature request
                    /// \param y Y Position of temperature request
                    ///
                    /// \return float Temperature
                    ///
                    public float GetTemperature(int x, int y)
                    {
                        TemperatureRequestArgs tr_args;
                        // Starts as NoError, so only a status reported by a successful lookup can
                        // trigger the temperature exception below.
                        IRValError valueStatus = IRValError.NoError;
                        // Assigned inside the try and used after it. The catch always rethrows, so
                        // it is set whenever the checks below run.
                        bool found;
                        // Stays 0 unless the lookup succeeds. It is returned only when found is
                        // true and the status is NoError.
                        float value = 0;

                        try
                        {
                            // The request object carries x and y in, and brings the temperature
                            // and its status back out.
                            tr_args = new TemperatureRequestArgs(x, y);

                            // Returns whether a value exists at the position. When it does, the
                            // results are read from tr_args, not from the return value.
                            found = timg_.GetTemperatureAtPosition(tr_args);
                            if (found)
                            {
                                value = tr_args.Temperature;

                                // The status is copied so the decision can be made after the try
                                // block, outside the generic catch.
                                valueStatus = tr_args.irValError;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::GetTemperature" + ": " + ex.Message);
                        }

                        // Checked first: a position with no value yields ParameterError, whatever
                        // the status field holds.
                        if (!found)
                        {
                            throw new IRApiImageException(IRImageError.ParameterError,
                                "Parameter error!");
                        }

                        // A found value with a status other than NoError is not returned. The
                        // status travels in IRApiTemperatureException, so callers can see why the
                        // reading is invalid.
                        if (valueStatus != IRValError.NoError)
                        {
                            throw new IRApiTemperatureException(
                                            valueStatus,
                                            "Invalid temperature value!");
                        }

                        // Reached only when the lookup found a value and its status is NoError.
                        return value;
                    }

                    /// \fn Palette ThermalImageApi::Palette::get()
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image palette getter
                    ///
                    /// \return Thermal image palette
                    ///
                    /// \fn void ThermalImageApi::Palette::set(Palette palette)
                    /// \ingroup eventsThermalImage
                    /// \brief Thermal image palette setter
                    ///
                    /// \param palette Thermal image palette
                    ///
                    public Obbera.IRSoft.Image.Palette Palette
                    {
                        get
                        {
                            try
                            {
                                // Returns the palette object that timg_ exposes, without making a
                                // copy in this class.
                                return timg_.Palette;
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Palette::get" + ": " + ex.Message);
                            }
                        }
                        // The palette goes to timg_ as given. IRImageException keeps its code, as
                        // in the other setters, and anything else becomes IRApiException.
                        set
                        {
                            try
                            {
                                timg_.Palette = value;
                            }
                            catch (IRImageException ex1)
                            {
                                throw new IRApiImageException(ex1.IRImageError, "Obbera::IRSoft::API::Image::ThermalImageApi::Palette::set" + ": " + ex1.Message);
                            }
                            catch (Exception ex)
                            {
                                throw new IRApiException("Obbera::IRSoft::API::Image::ThermalImageApi::Palette::set" + ": " + ex.Message);
                            }
                        }
                    }

                    internal Bitmap GetVisualImageWrapper(Obbera.Library.Measurement.Unit temperatureUnit)
                    {
                        // Returns GetVisualImage's result, including null when there is no visual
                        // image, with failures wrapped the same way.
                        return GetVisualImage();
                    }

                    /**
                    Dispose can be called multiple times!
                    */
                    protected virtual void Dispose(bool isDisposing)
                    {
                        // Acts only when isDisposing is false. With true, as Dispose() passes, the
                        // body does nothing.
                        if (!isDisposing)
                        {
                            this.ReleaseUnmanaged();
                        }
                    }

                    public void Dispose()
                    {
                        // Takes the disposing path of Dispose(bool).
                        this.Dispose(true);
                        // Tells the runtime not to run a finalizer for this object, since Dispose
                        // has already been called.
                        GC.SuppressFinalize(this);
                    }

                    /// \cond INTERNAL

                    private ThermalImage timg_;

                    /// \endcond
                }
            }
        }
    }
}
