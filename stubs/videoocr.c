/*
 * Stand-in for the document reader's device driver, videoocr.dll (built as libvideoocr.so so that
 * Mono loads it for [DllImport("videoocr.dll")]). It is not the driver: there is no camera, chip
 * reader or window. It keeps the callbacks and settings it is given, reports one connected reader,
 * and on voStartRead, when VIDEOOCR_DOCUMENT names a file of MRZ lines, reads that document: it
 * decodes the MRZ fields by their positions, checks the check digits (mrz.c), and hands the result to the
 * registered MRZ (or bad decode), validation and status callbacks. With barcoding on, it then reads
 * the barcodes of the file that VIDEOOCR_BARCODES names, a line each ("<symbology number> <text>"),
 * and hands each to the barcode callback. Its getters answer from what it was given and read. Only
 * the exports RaltaLor's VideoOCRWrapper calls are here.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "mrz.h"

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;
typedef uint16_t *BSTR;

typedef void (*mrz_cb)(uint32_t *parameter, void *mrz_data);
typedef void (*can_cb)(uint32_t *parameter, void *mrz_data, const char *can);
typedef void (*plain_cb)(uint32_t *parameter);
typedef void (*status_cb)(uint32_t *parameter, const char *status);
typedef void (*any_cb)(void);
typedef void (*barcode_cb)(uint32_t *parameter, int type, const char *data, int size);

/* The 14 BOOLs of videoOCR.DLL_STATUS. */
typedef struct {
    BOOL camera_present, passport_present, rfid_present, active, busy, mrz_decoded, rfid_decoded,
         uv_enabled, rfid_enabled, colour_enabled, auto_stop_enabled, infrared_enabled, bad_decode,
         document_present;
} dll_status;

static struct {
    BOOL initialised, started, mrz_validation, barcode_enabled;
    BOOL infrared, colour, uv, rfid, auto_stop;
    mrz_cb mrz;
    can_cb can;
    plain_cb bad_decode, validation, flip;
    status_cb status;
    barcode_cb barcode;
    /* The parameter values given at registration, handed back to each callback. */
    uint32_t mrz_parameter, bad_decode_parameter, validation_parameter, status_parameter, barcode_parameter;
    char can_value[64];
    char mrz_data[256];
    /* The document read last. */
    BOOL document_present, decoded, bad;
    mrz_document document;
    double mrz_time;
    char information[14][96];
} reader;

static char bad_mrz[200];

/* YYMMDD as dd/MM/yyyy; a birth year later than this year is in the last century. */
static void format_date(char *target, const char *yymmdd, int birth)
{
    time_t now = time(NULL);
    int this_year = gmtime(&now)->tm_year % 100, year;
    if (strlen(yymmdd) != 6) { target[0] = 0; return; }
    year = (yymmdd[0] - '0') * 10 + (yymmdd[1] - '0');
    year += birth && year > this_year ? 1900 : 2000;
    sprintf(target, "%.2s/%.2s/%04d", yymmdd + 4, yymmdd + 2, year);
}

/* The validation fields, by the information types of NativeMethods.Validation_*. */
static void fill_information(void)
{
    memset(reader.information, 0, sizeof reader.information);
    strcpy(reader.information[0], reader.document.field[F_TYPE]);
    snprintf(reader.information[2], 96, "%s %s", reader.document.field[F_FIRST], reader.document.field[F_LAST]);
    strcpy(reader.information[3], reader.document.field[F_FIRST]);
    strcpy(reader.information[4], reader.document.field[F_LAST]);
    format_date(reader.information[6], reader.document.field[F_DOB], 1);
    strcpy(reader.information[8], reader.document.field[F_NATIONALITY]);
    strcpy(reader.information[9], reader.document.field[F_NUMBER]);
    format_date(reader.information[10], reader.document.field[F_EXPIRY], 0);
    strcpy(reader.information[11], reader.document.field[F_TYPE][0] == 'P' ? "Passport" : "ID Card");
    strcpy(reader.information[12], reader.document.field[F_ISSUER]);
    strcpy(reader.information[13], reader.document.failure == 0 ? "Passed" : "Failed");
}

/* Mono reads a BSTR as a 4-byte byte length, then UTF-16 characters. */
static BSTR make_bstr(const char *text)
{
    size_t length = strlen(text);
    uint32_t *block = malloc(4 + 2 * (length + 1));
    uint16_t *characters = (uint16_t *)(block + 1);
    block[0] = (uint32_t)(2 * length);
    for (size_t i = 0; i <= length; i++) characters[i] = (unsigned char)text[i];
    return characters;
}

static void free_bstr(BSTR text)
{
    free((uint32_t *)text - 1);
}

static void read_document(void)
{
    struct timespec begin, end;

    reader.document_present = reader.decoded = reader.bad = 0;
    if (!mrz_read(&reader.document, getenv("VIDEOOCR_DOCUMENT"))) return;

    reader.document_present = 1;
    clock_gettime(CLOCK_MONOTONIC, &begin);
    reader.decoded = mrz_decode(&reader.document);
    clock_gettime(CLOCK_MONOTONIC, &end);
    reader.mrz_time = (end.tv_sec - begin.tv_sec) + (end.tv_nsec - begin.tv_nsec) / 1e9;
    reader.bad = !reader.decoded;

    snprintf(reader.document.field[F_RAW], 96, "%s\n%s%s%s", reader.document.lines[0], reader.document.lines[1],
             reader.document.line_count > 2 ? "\n" : "", reader.document.line_count > 2 ? reader.document.lines[2] : "");
    if (reader.bad) {
        snprintf(bad_mrz, sizeof bad_mrz, "%s", reader.document.field[F_RAW]);
        if (reader.bad_decode) reader.bad_decode(&reader.bad_decode_parameter);
        return;
    }
    fill_information();
    if (reader.mrz) {
        BSTR data[F_COUNT];
        for (int i = 0; i < F_COUNT; i++) data[i] = make_bstr(reader.document.field[i]);
        reader.mrz(&reader.mrz_parameter, data);
        for (int i = 0; i < F_COUNT; i++) free_bstr(data[i]);
    }
    if (reader.validation) reader.validation(&reader.validation_parameter);
    if (reader.status) reader.status(&reader.status_parameter, "Document read");
}

static void read_barcodes(void)
{
    char line[512];
    int type, offset;
    FILE *file = getenv("VIDEOOCR_BARCODES") ? fopen(getenv("VIDEOOCR_BARCODES"), "r") : NULL;
    if (!file) return;
    while (fgets(line, sizeof line, file)) {
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%d %n", &type, &offset) == 1 && reader.barcode)
            reader.barcode(&reader.barcode_parameter, type, line + offset, (int)strlen(line + offset));
    }
    fclose(file);
}

/* ---------- reader control ---------- */

EXPORT BOOL voInitialiseReader(BOOL infrared, BOOL colour, BOOL uv, BOOL rfid, BOOL auto_stop)
{
    reader.initialised = 1;
    reader.infrared = infrared; reader.colour = colour; reader.uv = uv;
    reader.rfid = rfid; reader.auto_stop = auto_stop;
    return 1;
}

EXPORT BOOL voStartRead(void)
{
    if (!reader.initialised) return 0;
    reader.started = 1;
    read_document();
    if (reader.barcode_enabled) read_barcodes();
    return 1;
}

EXPORT BOOL voStopRead(void) { reader.started = 0; return 1; }
EXPORT BOOL voTerminate(void) { memset(&reader, 0, sizeof reader); return 1; }
EXPORT BOOL voSethWnd(void *window) { (void)window; return 1; }
EXPORT BOOL voCloseValidationService(void) { return 1; }
EXPORT BOOL voCancelDocumentFlip(void) { return 1; }
EXPORT BOOL voGetImage(int image_type, BOOL full_size) { (void)image_type; (void)full_size; return reader.started; }

EXPORT BOOL voQueryReaderState(dll_status *status)
{
    memset(status, 0, sizeof *status);
    status->camera_present = 1;
    status->passport_present = reader.document_present;
    status->active = reader.started;
    status->mrz_decoded = reader.decoded;
    status->uv_enabled = reader.uv;
    status->rfid_enabled = reader.rfid;
    status->colour_enabled = reader.colour;
    status->auto_stop_enabled = reader.auto_stop;
    status->infrared_enabled = reader.infrared;
    status->bad_decode = reader.bad;
    status->document_present = reader.document_present;
    return 1;
}

/* ---------- callbacks ---------- */

EXPORT BOOL voRegisterMrzCallback(mrz_cb callback, uint32_t *parameter) { reader.mrz = callback; reader.mrz_parameter = *parameter; return 1; }
EXPORT BOOL voRegisterCanDataCallback(can_cb callback, uint32_t *parameter) { (void)parameter; reader.can = callback; return 1; }
EXPORT BOOL voRegisterBadDecodeCallback(plain_cb callback, uint32_t *parameter) { reader.bad_decode = callback; reader.bad_decode_parameter = *parameter; return 1; }
EXPORT BOOL voRegisterValidationCallback(plain_cb callback, uint32_t *parameter) { reader.validation = callback; reader.validation_parameter = *parameter; return 1; }
EXPORT BOOL voRegisterValidationFlipCallback(plain_cb callback, uint32_t *parameter) { (void)parameter; reader.flip = callback; return 1; }
EXPORT void voRegisterStatusCallback(status_cb callback, uint32_t *parameter) { reader.status = callback; reader.status_parameter = *parameter; }
EXPORT void voRegisterBarcodeCallback(barcode_cb callback, uint32_t *parameter) { reader.barcode = callback; reader.barcode_parameter = *parameter; }
/* No camera or chip: these callbacks are kept by the caller but never called here. */
EXPORT BOOL voRegisterRfidMrzCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterFaceDetectImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterRFIDDataCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterFaceRecognitionCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterMultipleImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterMultipleRFIDImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterMultipleFaceImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT void voRegisterSpecialBarcodeCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; }

/* ---------- settings ---------- */

EXPORT void voRegisterImageFormats(uint32_t formats) { (void)formats; }
EXPORT void voRegisterRFIDImageFormats(uint32_t formats) { (void)formats; }
EXPORT void voRegisterFaceImageFormats(uint32_t formats) { (void)formats; }
EXPORT BOOL voBadDecodeImageType(BOOL ir, BOOL colour, BOOL uv, BOOL grey) { (void)ir; (void)colour; (void)uv; (void)grey; return 1; }
EXPORT void voRotateGetImage(int rotation) { (void)rotation; }
EXPORT void voSetSounder(BOOL on) { (void)on; }
EXPORT BOOL voSounderDirect(unsigned char sound) { return sound >= 1 && sound <= 5; }
EXPORT BOOL voSetFaceDetectionBorder(float x, float y) { return x >= 0 && y >= 0; }
EXPORT BOOL voSetMRZValidation(BOOL on) { reader.mrz_validation = on; return 1; }
EXPORT BOOL voGetMRZValidation(void) { return reader.mrz_validation; }
EXPORT BOOL voSetDataGroupsRequired(uint32_t groups) { (void)groups; return 1; }
EXPORT void voEnableBarcode(BOOL on) { reader.barcode_enabled = on; }
EXPORT int voIsBarcodeEnabled(void) { return reader.barcode_enabled ? 0 : 1; }
EXPORT void voSetDecodeOrder(int order) { (void)order; }
EXPORT void voSetBarcodeStateMachine(int index) { (void)index; }
EXPORT BOOL voSetReportAllBarcodes(BOOL on) { (void)on; return 1; }
EXPORT void voEnablePassiveAuthentication(BOOL on) { (void)on; }
EXPORT void voEnableActiveAuthentication(BOOL on) { (void)on; }
EXPORT void voEnableTerminalAuthentication(BOOL on) { (void)on; }
EXPORT void voAccessControl(int protocol) { (void)protocol; }
EXPORT void voSetCanValue(const char *can) { snprintf(reader.can_value, sizeof reader.can_value, "%s", can ? can : ""); }
EXPORT void voSetMrzData(const char *mrz) { snprintf(reader.mrz_data, sizeof reader.mrz_data, "%s", mrz ? mrz : ""); }
EXPORT BOOL voSetAdditionalDocumentDecode(BOOL on) { (void)on; return 1; }
EXPORT int voSetVideoSwitching(BOOL on) { (void)on; return 1; }
EXPORT unsigned char voSetCaptureResolution(int resolution) { return resolution == 0; }

/* ---------- getters ---------- */

static void copy_out(char *target, uint32_t size, const char *text)
{
    if (size) snprintf(target, size, "%s", text);
}

EXPORT int voGetHardwareType(void) { return 300; }
EXPORT BOOL voGetFirmwareVersion(char *version, uint32_t *size) { copy_out(version, *size, "1.0 (stand-in)"); return 1; }
EXPORT BOOL voGetVideoVersion(char *version, uint32_t *size) { copy_out(version, *size, "1.0 (stand-in)"); return 1; }
EXPORT BOOL voGetSerialNumber(char *version, uint32_t *size) { copy_out(version, *size, "STANDIN-0001"); return 1; }
EXPORT void voGetRfidDLLVersion(char *version) { copy_out(version, 256, "1.0 (stand-in)"); }
EXPORT void voGetValidationDLLVersion(char *version) { copy_out(version, 256, "1.0 (stand-in)"); }
EXPORT void voGetBarcodeDLLVersion(char *version) { copy_out(version, 256, "1.0 (stand-in)"); }
EXPORT void voGetFirmwareUpdaterDLLVersion(char *version) { copy_out(version, 256, "1.0 (stand-in)"); }

EXPORT double voGetMrzTime(void) { return reader.mrz_time; }
EXPORT int voGetMrzFailureStatus(void) { return reader.document.failure; }
EXPORT const char *voGetBadMrzData(void) { return bad_mrz; }
EXPORT const char *voGetDNChecksum(int type) { return type == 0 ? reader.document.check[C_NUMBER] : ""; }
EXPORT const char *voGetDOBChecksum(int type) { return type == 0 ? reader.document.check[C_DOB] : ""; }
EXPORT const char *voGetDOEChecksum(int type) { return type == 0 ? reader.document.check[C_EXPIRY] : ""; }
EXPORT const char *voGetOCChecksum(int type) { return type == 0 ? reader.document.check[C_OPTIONAL] : ""; }
EXPORT const char *voGetCCChecksum(int type) { return type == 0 ? reader.document.check[C_COMPOSITE] : ""; }

EXPORT int voGetDocumentInformationSize(int type)
{
    return type >= 0 && type < 14 ? (int)strlen(reader.information[type]) : 0;
}

EXPORT void voGetDocumentInformation(int type, char *information)
{
    strcpy(information, type >= 0 && type < 14 ? reader.information[type] : "");
}

/* No chip, barcode or certificate in a document file: nothing read, nothing checked (2). */
EXPORT int voCheckActiveAuthenticationStatus(void) { return 2; }
EXPORT int voCheckChipAuthenticationStatus(void) { return 2; }
EXPORT int voCheckTerminalAuthenticationStatus(void) { return 2; }
EXPORT int voGetDSCertificateValidity(void) { return 2; }
EXPORT int voGetCSCertificateValidity(void) { return 2; }
EXPORT int voGetSignatureValidationValues(int index) { (void)index; return 2; }
EXPORT int voGetCamStatus(void) { return 2; }
EXPORT int voGetAccessControlStatus(void) { return 0; }
EXPORT unsigned char voGetFaceMatchStatus(void) { return 0; }
EXPORT unsigned char voGetIDLStatus(void) { return 0; }
EXPORT const char *voGetIDLLicenseNumber(void) { return ""; }
EXPORT const char *voGetIDLDocumentNumber(void) { return ""; }
EXPORT const char *voGetIDLDateOfBirth(void) { return ""; }
EXPORT const char *voGetIDLDateOfExpiry(void) { return ""; }
EXPORT const char *voGetIDLFamilyName(void) { return ""; }
EXPORT const char *voGetIDLGivenNames(void) { return ""; }
EXPORT const char *voGetIDLGender(void) { return ""; }
EXPORT const char *voGetIDLIssuingCountry(void) { return ""; }
EXPORT const char *voGetIDLNationality(void) { return ""; }
EXPORT BOOL voGetNotAfterStatus(void) { return 0; }
EXPORT const char *voGetValidFrom(void) { return ""; }
EXPORT const char *voGetValidUntil(void) { return ""; }
EXPORT const char *voGetCommonName(void) { return ""; }
EXPORT const char *voGetOrganisationName(void) { return ""; }
EXPORT const char *voGetCountryName(void) { return ""; }
EXPORT const char *voGetOrganisationUnitName(void) { return ""; }
EXPORT const char *voGetLdsVersionNumber(void) { return ""; }
EXPORT const char *voGetUnicodeVersionNumber(void) { return ""; }
EXPORT int voGetNumberOfDataGroups(void) { return 0; }
EXPORT int voGetDataGroupNumber(int index) { (void)index; return 0; }
EXPORT BOOL voBarcodeParseDataAvailable(void) { return 0; }
EXPORT int voGetBarcodeInformationSize(int type) { (void)type; return 0; }
EXPORT void voGetBarcodeParserInformation(int type, char *information) { (void)type; information[0] = 0; }
EXPORT int voGetSpecialBarcodeInformationSize(int type) { (void)type; return 0; }
EXPORT void voGetSpecialBarcodeParserInformation(int type, uint16_t *information) { (void)type; information[0] = 0; }
EXPORT int voGetBarcodeImageSize(void) { return 0; }
EXPORT int voGetBarcodeImageData(unsigned char *data) { (void)data; return 0; }
