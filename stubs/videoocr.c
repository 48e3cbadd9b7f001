/*
 * Stand-in for the document reader's device driver, videoocr.dll (built as libvideoocr.so so that
 * Mono loads it for [DllImport("videoocr.dll")]). It is not the driver: there is no camera, chip
 * reader or window. It keeps the callbacks and settings it is given, reports one connected reader,
 * and on voStartRead, when VIDEOOCR_DOCUMENT names a file of MRZ lines, reads that document: it
 * decodes the MRZ fields by their positions, checks the check digits, and hands the result to the
 * registered MRZ (or bad decode), validation and status callbacks. Its getters answer from what it
 * was given and read. Only the exports RaltaLor's VideoOCRWrapper calls are here.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;
typedef uint16_t *BSTR;

typedef void (*mrz_cb)(uint32_t *parameter, void *mrz_data);
typedef void (*can_cb)(uint32_t *parameter, void *mrz_data, const char *can);
typedef void (*plain_cb)(uint32_t *parameter);
typedef void (*status_cb)(uint32_t *parameter, const char *status);
typedef void (*any_cb)(void);

/* The videoOCR.DLL_MRZDATA structure: twelve BSTRs in this order. */
enum { F_RAW, F_NUMBER, F_DOB, F_EXPIRY, F_ISSUER, F_NATIONALITY, F_LAST, F_FIRST, F_TYPE,
       F_OPTIONAL1, F_OPTIONAL2, F_GENDER, F_COUNT };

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
    /* The parameter values given at registration, handed back to each callback. */
    uint32_t mrz_parameter, bad_decode_parameter, validation_parameter, status_parameter;
    char can_value[64];
    char mrz_data[256];
    /* The document read last. */
    BOOL document_present, decoded, bad;
    char lines[3][64];
    int line_count;
    char field[F_COUNT][96];
    char check[5][2]; /* document number, date of birth, date of expiry, optional, composite */
    int failure;
    double mrz_time;
    char information[14][96];
} reader;

static char bad_mrz[200];

/* ---------- MRZ decoding ---------- */

static int check_value(char c)
{
    if (isdigit((unsigned char)c)) return c - '0';
    if (isupper((unsigned char)c)) return c - 'A' + 10;
    return 0;
}

static char check_digit(const char *text, int length)
{
    static const int weight[3] = { 7, 3, 1 };
    int sum = 0;
    for (int i = 0; i < length; i++) sum += check_value(text[i]) * weight[i % 3];
    return (char)('0' + sum % 10);
}

static int check_fails(const char *text, int length, char expected)
{
    return check_digit(text, length) != (expected == '<' ? '0' : expected);
}

/* Copies a field, '<' fillers becoming spaces, without surrounding spaces. */
static void copy_field(char *target, const char *source, int length)
{
    int start = 0, end = length;
    char part[96];
    memcpy(part, source, length);
    for (int i = 0; i < length; i++) if (part[i] == '<') part[i] = ' ';
    while (start < end && part[start] == ' ') start++;
    while (end > start && part[end - 1] == ' ') end--;
    memcpy(target, part + start, end - start);
    target[end - start] = 0;
}

/* Names: the primary identifier up to "<<", the secondary identifiers after it. */
static void copy_names(const char *names, int length)
{
    const char *separator = strstr(names, "<<");
    int last = separator && separator - names < length ? (int)(separator - names) : length;
    copy_field(reader.field[F_LAST], names, last);
    if (last < length) copy_field(reader.field[F_FIRST], names + last + 2, length - last - 2);
    else reader.field[F_FIRST][0] = 0;
}

static void set_check(int index, char digit)
{
    reader.check[index][0] = digit;
    reader.check[index][1] = 0;
}

/* Passport (two lines of 44) or ID card (three lines of 30); anything else is a bad decode. */
static int decode(void)
{
    const char *one = reader.lines[0], *two = reader.lines[1], *three = reader.lines[2];
    char composite[64];
    memset(reader.field, 0, sizeof reader.field);
    memset(reader.check, 0, sizeof reader.check);
    reader.failure = 0;

    if (reader.line_count == 2 && strlen(one) == 44 && strlen(two) == 44) {
        copy_field(reader.field[F_TYPE], one, 2);
        copy_field(reader.field[F_ISSUER], one + 2, 3);
        copy_names(one + 5, 39);
        copy_field(reader.field[F_NUMBER], two, 9);
        copy_field(reader.field[F_NATIONALITY], two + 10, 3);
        memcpy(reader.field[F_DOB], two + 13, 6);
        copy_field(reader.field[F_GENDER], two + 20, 1);
        memcpy(reader.field[F_EXPIRY], two + 21, 6);
        copy_field(reader.field[F_OPTIONAL1], two + 28, 14);
        set_check(0, two[9]);
        set_check(1, two[19]);
        set_check(2, two[27]);
        set_check(3, two[42]);
        set_check(4, two[43]);
        if (check_fails(two, 9, two[9])) reader.failure |= 0x1;
        if (check_fails(two + 13, 6, two[19])) reader.failure |= 0x2;
        if (check_fails(two + 21, 6, two[27])) reader.failure |= 0x4;
        if (check_fails(two + 28, 14, two[42])) reader.failure |= 0x10;
        memcpy(composite, two, 10);
        memcpy(composite + 10, two + 13, 7);
        memcpy(composite + 17, two + 21, 22);
        if (check_fails(composite, 39, two[43])) reader.failure |= 0x8;
        return 1;
    }
    if (reader.line_count == 3 && strlen(one) == 30 && strlen(two) == 30 && strlen(three) == 30) {
        copy_field(reader.field[F_TYPE], one, 2);
        copy_field(reader.field[F_ISSUER], one + 2, 3);
        copy_field(reader.field[F_NUMBER], one + 5, 9);
        copy_field(reader.field[F_OPTIONAL1], one + 15, 15);
        memcpy(reader.field[F_DOB], two, 6);
        copy_field(reader.field[F_GENDER], two + 7, 1);
        memcpy(reader.field[F_EXPIRY], two + 8, 6);
        copy_field(reader.field[F_NATIONALITY], two + 15, 3);
        copy_field(reader.field[F_OPTIONAL2], two + 18, 11);
        copy_names(three, 30);
        set_check(0, one[14]);
        set_check(1, two[6]);
        set_check(2, two[14]);
        set_check(4, two[29]);
        if (check_fails(one + 5, 9, one[14])) reader.failure |= 0x1;
        if (check_fails(two, 6, two[6])) reader.failure |= 0x2;
        if (check_fails(two + 8, 6, two[14])) reader.failure |= 0x4;
        memcpy(composite, one + 5, 25);
        memcpy(composite + 25, two, 7);
        memcpy(composite + 32, two + 8, 7);
        memcpy(composite + 39, two + 18, 11);
        if (check_fails(composite, 50, two[29])) reader.failure |= 0x8;
        return 1;
    }
    return 0;
}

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
    strcpy(reader.information[0], reader.field[F_TYPE]);
    snprintf(reader.information[2], 96, "%s %s", reader.field[F_FIRST], reader.field[F_LAST]);
    strcpy(reader.information[3], reader.field[F_FIRST]);
    strcpy(reader.information[4], reader.field[F_LAST]);
    format_date(reader.information[6], reader.field[F_DOB], 1);
    strcpy(reader.information[8], reader.field[F_NATIONALITY]);
    strcpy(reader.information[9], reader.field[F_NUMBER]);
    format_date(reader.information[10], reader.field[F_EXPIRY], 0);
    strcpy(reader.information[11], reader.field[F_TYPE][0] == 'P' ? "Passport" : "ID Card");
    strcpy(reader.information[12], reader.field[F_ISSUER]);
    strcpy(reader.information[13], reader.failure == 0 ? "Passed" : "Failed");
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
    const char *path = getenv("VIDEOOCR_DOCUMENT");
    char line[256];
    FILE *file;
    struct timespec begin, end;

    reader.document_present = reader.decoded = reader.bad = 0;
    reader.line_count = 0;
    if (!path || !(file = fopen(path, "r"))) return;
    while (reader.line_count < 3 && fgets(line, sizeof line, file)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == 0) continue;
        snprintf(reader.lines[reader.line_count++], 64, "%s", line);
    }
    fclose(file);
    if (reader.line_count == 0) return;

    reader.document_present = 1;
    clock_gettime(CLOCK_MONOTONIC, &begin);
    reader.decoded = decode();
    clock_gettime(CLOCK_MONOTONIC, &end);
    reader.mrz_time = (end.tv_sec - begin.tv_sec) + (end.tv_nsec - begin.tv_nsec) / 1e9;
    reader.bad = !reader.decoded;

    snprintf(reader.field[F_RAW], 96, "%s\n%s%s%s", reader.lines[0], reader.lines[1],
             reader.line_count > 2 ? "\n" : "", reader.line_count > 2 ? reader.lines[2] : "");
    if (reader.bad) {
        snprintf(bad_mrz, sizeof bad_mrz, "%s", reader.field[F_RAW]);
        if (reader.bad_decode) reader.bad_decode(&reader.bad_decode_parameter);
        return;
    }
    fill_information();
    if (reader.mrz) {
        BSTR data[F_COUNT];
        for (int i = 0; i < F_COUNT; i++) data[i] = make_bstr(reader.field[i]);
        reader.mrz(&reader.mrz_parameter, data);
        for (int i = 0; i < F_COUNT; i++) free_bstr(data[i]);
    }
    if (reader.validation) reader.validation(&reader.validation_parameter);
    if (reader.status) reader.status(&reader.status_parameter, "Document read");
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
/* No camera or chip: these callbacks are kept by the caller but never called here. */
EXPORT BOOL voRegisterRfidMrzCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterFaceDetectImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterRFIDDataCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterFaceRecognitionCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterMultipleImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterMultipleRFIDImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT BOOL voRegisterMultipleFaceImageCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; return 1; }
EXPORT void voRegisterBarcodeCallback(any_cb callback, uint32_t *parameter) { (void)callback; (void)parameter; }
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
EXPORT int voGetMrzFailureStatus(void) { return reader.failure; }
EXPORT const char *voGetBadMrzData(void) { return bad_mrz; }
EXPORT const char *voGetDNChecksum(int type) { return type == 0 ? reader.check[0] : ""; }
EXPORT const char *voGetDOBChecksum(int type) { return type == 0 ? reader.check[1] : ""; }
EXPORT const char *voGetDOEChecksum(int type) { return type == 0 ? reader.check[2] : ""; }
EXPORT const char *voGetOCChecksum(int type) { return type == 0 ? reader.check[3] : ""; }
EXPORT const char *voGetCCChecksum(int type) { return type == 0 ? reader.check[4] : ""; }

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
