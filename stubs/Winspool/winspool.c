/* Stands in for Windows' print spooler library, winspool.drv, which Linux lacks: the calls that
 * send raw bytes to a named printer (OpenPrinterA, StartDocPrinterA, StartPagePrinter,
 * WritePrinter, EndPagePrinter, EndDocPrinter, ClosePrinter), done here through CUPS (libcups).
 * The printer is a CUPS queue of that name; a document is one raw job on it (no filtering), whose
 * bytes are sent to the scheduler as each WritePrinter hands them over. A failing call returns
 * FALSE with errno set, which Mono reads as the last Win32 error.
 * Mono finds it for "winspool.Drv" under the name it probes beside the assembly:
 * gcc -shared -fPIC -o libwinspool.Drv.so winspool.c -lcups */

#include <cups/cups.h>
#include <errno.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    char *pDocName;
    char *pOutputFile;
    char *pDataType;
} DOC_INFO_1A;

typedef struct {
    char *name;
    http_t *http;
    int job;
} printer_t;

int OpenPrinterA(const char *name, printer_t **handle, void *defaults)
{
    printer_t *printer;
    cups_dest_t *dest;
    http_t *http;

    (void)defaults;
    *handle = NULL;
    if (!name || !*name) {
        errno = EINVAL;
        return 0;
    }
    http = httpConnect2(cupsServer(), ippPort(), NULL, AF_UNSPEC, cupsEncryption(), 1, 30000, NULL);
    if (!http) {
        errno = ECONNREFUSED;
        return 0;
    }
    dest = cupsGetNamedDest(http, name, NULL);
    if (!dest) {
        httpClose(http);
        errno = ENOENT;
        return 0;
    }
    cupsFreeDests(1, dest);

    printer = calloc(1, sizeof(printer_t));
    printer->name = strdup(name);
    printer->http = http;
    *handle = printer;
    return 1;
}

/* Returns the job's number, as the spooler does, or 0. */
int StartDocPrinterA(printer_t *printer, int level, const DOC_INFO_1A *info)
{
    const char *title = info && info->pDocName ? info->pDocName : "Document";

    if (!printer || level != 1 || printer->job) {
        errno = EINVAL;
        return 0;
    }
    printer->job = cupsCreateJob(printer->http, printer->name, title, 0, NULL);
    if (!printer->job) {
        errno = EIO;
        return 0;
    }
    if (cupsStartDocument(printer->http, printer->name, printer->job, title, CUPS_FORMAT_RAW, 1) != HTTP_STATUS_CONTINUE) {
        cupsCancelJob2(printer->http, printer->name, printer->job, 0);
        printer->job = 0;
        errno = EIO;
        return 0;
    }
    return printer->job;
}

int StartPagePrinter(printer_t *printer)
{
    if (!printer || !printer->job) {
        errno = EINVAL;
        return 0;
    }
    return 1;
}

int WritePrinter(printer_t *printer, const void *bytes, int count, int *written)
{
    *written = 0;
    if (!printer || !printer->job || count < 0) {
        errno = EINVAL;
        return 0;
    }
    if (count > 0 && cupsWriteRequestData(printer->http, bytes, (size_t)count) != HTTP_STATUS_CONTINUE) {
        errno = EIO;
        return 0;
    }
    *written = count;
    return 1;
}

int EndPagePrinter(printer_t *printer)
{
    return StartPagePrinter(printer);
}

int EndDocPrinter(printer_t *printer)
{
    ipp_status_t status;

    if (!printer || !printer->job) {
        errno = EINVAL;
        return 0;
    }
    status = cupsFinishDocument(printer->http, printer->name);
    printer->job = 0;
    if (status > IPP_STATUS_OK_EVENTS_COMPLETE) {
        errno = EIO;
        return 0;
    }
    return 1;
}

/* A document left open (a step failed) is cancelled, so nothing half sent prints. */
int ClosePrinter(printer_t *printer)
{
    if (!printer) {
        errno = EINVAL;
        return 0;
    }
    httpClose(printer->http);
    if (printer->job)
        cupsCancelJob2(CUPS_HTTP_DEFAULT, printer->name, printer->job, 0);
    free(printer->name);
    free(printer);
    return 1;
}
