/*
 * Stand-in for the magnetic stripe and swipe-MRZ reader's device driver, Access_IS_MSR.dll (built as
 * libAccess_IS_MSR.so for Mono). It is not the driver: there is no device. The device counts as
 * attached while the file that MSR_DEVICE names exists (its text is the device name), and a swipe
 * is the file that MSR_SWIPE names: when it appears while the reader is enabled, the stand-in reads
 * it once and removes it. Lines starting with '%' or ';' are card tracks, parsed into account
 * number, card holder, expiry, service code and discretionary data; other lines are an MRZ, decoded
 * as mrz.c does. Registered callbacks are called from the stand-in's own thread, which watches from
 * initialiseMsr until both callbacks are unregistered. Only the exports RaltaLor's MsrDllMethods
 * calls are here.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "mrz.h"

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;
typedef void (*msr_cb)(uint32_t *parameter, const char *data, int size);
typedef void (*connection_cb)(uint32_t *parameter, BOOL connected);

enum { PACKET_MRZ, PACKET_MSR };

static struct {
    pthread_mutex_t lock;
    pthread_t thread;
    BOOL running, attached, enabled;
    msr_cb swipe;
    connection_cb connection;
    uint32_t swipe_parameter, connection_parameter;
    int packet;
    char tracks[3][128];
    char account[32], holder[32], expiry[8], service[8], pvv[8], discretionary[128];
    mrz_document document;
} msr = { .lock = PTHREAD_MUTEX_INITIALIZER };

static BOOL device_attached(void)
{
    const char *path = getenv("MSR_DEVICE");
    return path && access(path, F_OK) == 0;
}

/* Copies the text up to any of the stop characters; returns what follows the stop, or NULL. */
static const char *take(char *target, size_t size, const char *text, const char *stops)
{
    size_t length = strcspn(text, stops);
    snprintf(target, size, "%.*s", (int)length, text);
    return text[length] ? text + length + 1 : NULL;
}

/* Track 1 "%B account ^ NAME ^ YYMM service discretionary ?", else track 2 "; account = YYMM ...". */
static void parse_tracks(void)
{
    const char *rest;
    memset(msr.account, 0, sizeof msr.account); memset(msr.holder, 0, sizeof msr.holder);
    memset(msr.expiry, 0, sizeof msr.expiry); memset(msr.service, 0, sizeof msr.service);
    memset(msr.pvv, 0, sizeof msr.pvv); memset(msr.discretionary, 0, sizeof msr.discretionary);
    if (strncmp(msr.tracks[0], "%B", 2) == 0) {
        rest = take(msr.account, sizeof msr.account, msr.tracks[0] + 2, "^");
        rest = rest ? take(msr.holder, sizeof msr.holder, rest, "^") : NULL;
    } else if (msr.tracks[1][0] == ';') {
        rest = take(msr.account, sizeof msr.account, msr.tracks[1] + 1, "=");
    } else {
        return;
    }
    if (!rest || strlen(rest) < 7) return;
    snprintf(msr.expiry, sizeof msr.expiry, "%.4s", rest);
    snprintf(msr.service, sizeof msr.service, "%.3s", rest + 4);
    take(msr.discretionary, sizeof msr.discretionary, rest + 7, "?");
    if (strlen(msr.discretionary) >= 5) snprintf(msr.pvv, sizeof msr.pvv, "%.4s", msr.discretionary + 1);
}

static void read_swipe(const char *path)
{
    mrz_document *document = &msr.document;
    if (!mrz_read(document, path)) return;
    remove(path);
    memset(msr.tracks, 0, sizeof msr.tracks);
    if (document->lines[0][0] == '%' || document->lines[0][0] == ';') {
        msr.packet = PACKET_MSR;
        /* Track 1 starts with '%'; tracks 2 and 3 both start with ';', in that order. */
        for (int i = 0; i < document->line_count; i++) {
            int track = document->lines[i][0] == '%' ? 0 : (msr.tracks[1][0] ? 2 : 1);
            snprintf(msr.tracks[track], sizeof msr.tracks[track], "%s", document->lines[i]);
        }
        parse_tracks();
    } else {
        msr.packet = PACKET_MRZ;
        if (!mrz_decode(document)) document->failure = 0x1000;
    }
    if (msr.swipe) msr.swipe(&msr.swipe_parameter, document->lines[0], (int)strlen(document->lines[0]));
}

/* Watches for the device coming and going and for swipes, as the driver's thread does. */
static void *watch(void *unused)
{
    (void)unused;
    pthread_mutex_lock(&msr.lock);
    while (msr.running) {
        const char *swipe = getenv("MSR_SWIPE");
        BOOL attached = device_attached();
        if (attached != msr.attached) {
            msr.attached = attached;
            if (!attached) msr.enabled = 0;
            if (msr.connection) msr.connection(&msr.connection_parameter, attached);
        }
        if (msr.enabled && swipe && access(swipe, F_OK) == 0) read_swipe(swipe);
        pthread_mutex_unlock(&msr.lock);
        usleep(20000);
        pthread_mutex_lock(&msr.lock);
    }
    pthread_mutex_unlock(&msr.lock);
    return NULL;
}

EXPORT void initialiseMsr(BOOL managed_code)
{
    (void)managed_code;
    pthread_mutex_lock(&msr.lock);
    msr.attached = device_attached();
    if (!msr.running) msr.running = pthread_create(&msr.thread, NULL, watch, NULL) == 0;
    pthread_mutex_unlock(&msr.lock);
}

/* With both callbacks unregistered nobody listens: the watching thread ends. */
static BOOL register_callbacks(msr_cb swipe, connection_cb connection, const uint32_t *swipe_parameter, const uint32_t *connection_parameter)
{
    BOOL stop;
    pthread_mutex_lock(&msr.lock);
    if (swipe_parameter) { msr.swipe = swipe; msr.swipe_parameter = *swipe_parameter; }
    if (connection_parameter) { msr.connection = connection; msr.connection_parameter = *connection_parameter; }
    stop = msr.running && !msr.swipe && !msr.connection;
    if (stop) msr.running = 0;
    pthread_mutex_unlock(&msr.lock);
    if (stop) pthread_join(msr.thread, NULL);
    return 1;
}

EXPORT BOOL enableMSR(void)
{
    pthread_mutex_lock(&msr.lock);
    msr.enabled = msr.attached;
    pthread_mutex_unlock(&msr.lock);
    return msr.enabled;
}

EXPORT BOOL disableMSR(void) { msr.enabled = 0; return 1; }

EXPORT BOOL registerMSRCallback(msr_cb callback, uint32_t *parameter)
{
    return register_callbacks(callback, msr.connection, parameter, NULL);
}

EXPORT BOOL registerMSRConnectionCallback(connection_cb callback, uint32_t *parameter)
{
    return register_callbacks(msr.swipe, callback, NULL, parameter);
}

EXPORT int getPacketType(void) { return msr.packet; }
EXPORT int getMrzFailureStatus(void) { return msr.document.failure; }

/* The marshaller frees each returned string, so each is a fresh copy. */
EXPORT char *getDeviceName(void)
{
    char name[128] = "";
    FILE *file = getenv("MSR_DEVICE") ? fopen(getenv("MSR_DEVICE"), "r") : NULL;
    if (file) {
        if (fgets(name, sizeof name, file)) name[strcspn(name, "\r\n")] = 0;
        fclose(file);
    }
    return strdup(name);
}

/* A track or field that the stripe does not hold is answered with null. */
static char *held(const char *text) { return text[0] ? strdup(text) : NULL; }

EXPORT char *getTrackOneData(void) { return held(msr.tracks[0]); }
EXPORT char *getTrackTwoData(void) { return held(msr.tracks[1]); }
EXPORT char *getTrackThreeData(void) { return held(msr.tracks[2]); }
EXPORT char *getAccountNumber(void) { return held(msr.account); }
EXPORT char *getCardHolder(void) { return held(msr.holder); }
EXPORT char *getExpiryDate(void) { return held(msr.expiry); }
EXPORT char *getServiceCode(void) { return held(msr.service); }
EXPORT char *getPvv(void) { return held(msr.pvv); }
EXPORT char *getDiscretionaryData(void) { return held(msr.discretionary); }
EXPORT char *getLineOneData(void) { return strdup(msr.document.lines[0]); }
EXPORT char *getLineTwoData(void) { return strdup(msr.document.line_count > 1 ? msr.document.lines[1] : ""); }
EXPORT char *getLineThreeData(void) { return strdup(msr.document.line_count > 2 ? msr.document.lines[2] : ""); }
EXPORT char *getDocumentType(void) { return strdup(msr.document.field[F_TYPE]); }
EXPORT char *getDocumentNumber(void) { return strdup(msr.document.field[F_NUMBER]); }
EXPORT char *getFirstName(void) { return strdup(msr.document.field[F_FIRST]); }
EXPORT char *getLastName(void) { return strdup(msr.document.field[F_LAST]); }
EXPORT char *getDateOfBirth(void) { return strdup(msr.document.field[F_DOB]); }
EXPORT char *getDateOfExpiry(void) { return strdup(msr.document.field[F_EXPIRY]); }
EXPORT char *getIssuingState(void) { return strdup(msr.document.field[F_ISSUER]); }
EXPORT char *getNationality(void) { return strdup(msr.document.field[F_NATIONALITY]); }
EXPORT char *getGender(void) { return strdup(msr.document.field[F_GENDER]); }
EXPORT char *getOptionalDataOne(void) { return strdup(msr.document.field[F_OPTIONAL1]); }
EXPORT char *getOptionalDataTwo(void) { return strdup(msr.document.field[F_OPTIONAL2]); }
