/*
 * Stand-in for the smart-card reader's device driver, SydeVan_Sc.dll (built as libSydeVan_Sc.so for
 * Mono). It is not the driver: there is no card reader. A card counts as present while the file
 * that SMARTCARD_CARD names exists; its first line is the kind of card (CONTACT or CONTACTLESS) and
 * its second the card's answer to reset (ATR) in hex. From initialiseSc until scRelease the
 * stand-in's thread watches for the card and calls the registered callback when one is put in or
 * taken out. Only the exports RaltaLor's SmartCardDllMethods calls are here.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;
typedef void (*card_cb)(uint32_t *parameter, BOOL connected, int card_type);

/* RaltaLor.Model.DeviceCardType */
enum { CARD_NONE, CARD_CONTACT, CARD_CONTACTLESS };

static struct {
    pthread_mutex_t lock;
    pthread_t thread;
    BOOL running, present;
    card_cb callback;
    uint32_t parameter;
    int type;
    unsigned char atr[64];
    int atr_length;
} sc = { .lock = PTHREAD_MUTEX_INITIALIZER };

/* Reads the card file into the reader's state; 0 when there is no card. */
static BOOL read_card(void)
{
    const char *path = getenv("SMARTCARD_CARD");
    char kind[32] = "", hex[256] = "";
    unsigned int byte;
    FILE *file = path ? fopen(path, "r") : NULL;
    if (!file) return 0;
    if (!fgets(kind, sizeof kind, file) || !fgets(hex, sizeof hex, file)) hex[0] = 0;
    fclose(file);
    sc.type = strncmp(kind, "CONTACTLESS", 11) == 0 ? CARD_CONTACTLESS : CARD_CONTACT;
    sc.atr_length = 0;
    for (const char *digit = hex; sc.atr_length < (int)sizeof sc.atr && sscanf(digit, "%2x", &byte) == 1; digit += 2) {
        sc.atr[sc.atr_length++] = (unsigned char)byte;
    }
    return 1;
}

static void *watch(void *unused)
{
    (void)unused;
    pthread_mutex_lock(&sc.lock);
    while (sc.running) {
        BOOL present = read_card();
        if (present != sc.present) {
            sc.present = present;
            if (!present) sc.atr_length = 0;
            if (sc.callback) sc.callback(&sc.parameter, present, present ? sc.type : CARD_NONE);
        }
        pthread_mutex_unlock(&sc.lock);
        usleep(20000);
        pthread_mutex_lock(&sc.lock);
    }
    pthread_mutex_unlock(&sc.lock);
    return NULL;
}

EXPORT void initialiseSc(void)
{
    pthread_mutex_lock(&sc.lock);
    sc.present = 0;
    if (!sc.running) sc.running = pthread_create(&sc.thread, NULL, watch, NULL) == 0;
    pthread_mutex_unlock(&sc.lock);
}

EXPORT void scRelease(void)
{
    pthread_mutex_lock(&sc.lock);
    BOOL running = sc.running;
    sc.running = 0;
    sc.callback = NULL;
    pthread_mutex_unlock(&sc.lock);
    if (running) pthread_join(sc.thread, NULL);
}

EXPORT void registerScCallback(card_cb callback, uint32_t *parameter)
{
    pthread_mutex_lock(&sc.lock);
    sc.callback = callback;
    sc.parameter = *parameter;
    pthread_mutex_unlock(&sc.lock);
}

EXPORT unsigned char *getAtrData(void) { return sc.atr; }
EXPORT int getAtrDataLength(void) { return sc.atr_length; }
