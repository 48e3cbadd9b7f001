/*
 * Part of the device driver stand-ins (see videoocr.c, msr.c): decodes the machine-readable zone
 * of a passport (two lines of 44) or an ID card (three lines of 30) by the positions of its fields,
 * and checks its check digits, as a reader does.
 */
#ifndef STANDIN_MRZ_H
#define STANDIN_MRZ_H

/* The fields in the order of the reader's MRZ structure (videoOCR.DLL_MRZDATA). */
enum { F_RAW, F_NUMBER, F_DOB, F_EXPIRY, F_ISSUER, F_NATIONALITY, F_LAST, F_FIRST, F_TYPE,
       F_OPTIONAL1, F_OPTIONAL2, F_GENDER, F_COUNT };

/* Check digits: document number, date of birth, date of expiry, optional data, composite. */
enum { C_NUMBER, C_DOB, C_EXPIRY, C_OPTIONAL, C_COMPOSITE, C_COUNT };

typedef struct {
    char lines[3][128]; /* whole lines: a card's third track holds up to 107 characters */
    int line_count;
    char field[F_COUNT][96];
    char check[C_COUNT][2];
    /* Failure bits: 0x1 document number, 0x2 birth, 0x4 expiry, 0x8 composite, 0x10 optional. */
    int failure;
} mrz_document;

/* Reads up to three non-empty lines of a file into the document; 0 when it has none. */
int mrz_read(mrz_document *document, const char *path);

/* Decodes the lines read; 0 when they are not a passport or ID card MRZ. */
int mrz_decode(mrz_document *document);

#endif
