/*
 * Stands in for the FlexNet licensing library the worklist P/Invokes as "senl.dll" (built here as
 * libsenl.so). It always refuses: the library does not initialize, no handle opens, no licence
 * object is created, no feature checks out, and activation, return, short codes and trial
 * licences all fail with FlexNet-style error codes. It holds no licence and accepts no key.
 *
 * Error codes (the numbers of the worklist's FlexNetInitResults / FlexNetMajorErrors /
 * FlexNetMinorErrors enums): init result 2 (ServiceNotAvailable); major 2 (OpenError) with minor 2
 * (LicensingServiceNotFound) for the handle; major 1 (NotInitialized) for everything after it;
 * checkout returns -1 (no licence found).
 */
#include <stdint.h>
#include <stddef.h>

typedef struct { int32_t major; int32_t minor; uint32_t system; } flx_error;

#define INIT_SERVICE_NOT_AVAILABLE 2
#define MAJOR_NOT_INITIALIZED 1
#define MAJOR_OPEN_ERROR 2
#define MINOR_LICENSING_SERVICE_NOT_FOUND 2
#define CHECKOUT_NO_LICENSE (-1)

static void set_error(flx_error *e, int32_t major, int32_t minor)
{
    if (e) { e->major = major; e->minor = minor; e->system = 0; }
}

static const char *no_server = "";
static const char *ops_error = "The licensing service is not available.";

/* common library */
int32_t flxActCommonLibraryInit(const char *runtimePath) { (void)runtimePath; return INIT_SERVICE_NOT_AVAILABLE; }
void flxActCommonLibraryCleanup(void) { }
uint32_t flxActCommonHandleOpen(void **handle, int32_t mode, flx_error *error)
{
    (void)mode;
    if (handle) *handle = NULL;
    set_error(error, MAJOR_OPEN_ERROR, MINOR_LICENSING_SERVICE_NOT_FOUND);
    return 0;
}
uint32_t flxActCommonHandleClose(void *handle) { (void)handle; return 0; }
void flxActCommonHandleGetError(void *handle, flx_error *error) { (void)handle; set_error(error, MAJOR_NOT_INITIALIZED, 0); }
uint32_t flxActCommonHandleSetRemoteServer(void *handle, const char *server) { (void)handle; (void)server; return 0; }
const char *flxActCommonHandleGetRemoteServer(void *handle) { (void)handle; return no_server; }
uint32_t flxActCommonHandleSetCommType(void *handle, int32_t type) { (void)handle; (void)type; return 0; }
int32_t flxActCommonHandleGetCommType(void *handle) { (void)handle; return 0; }
uint32_t flxActCommonHandleSetStatusCallback(void *handle, void *callback, void *data) { (void)handle; (void)callback; (void)data; return 0; }
uint32_t flxActCommonHandleSetProxyDetails(void *handle, uint64_t port, const char *host, const char *user, const char *password)
{ (void)handle; (void)port; (void)host; (void)user; (void)password; return 0; }
const char *flxActCommonHandleGetLastOpsErrorString(void *handle) { (void)handle; return ops_error; }
uint32_t flxActCommonRepairLocalTrustedStorage(void *handle) { (void)handle; return 0; }
uint32_t flxActCommonHandleDeleteProduct(void *handle, const char *productId) { (void)handle; (void)productId; return 0; }

/* licence specification (trusted storage) */
uint32_t flxActCommonLicSpcCreate(void *handle, void **spec) { (void)handle; if (spec) *spec = NULL; return 0; }
void flxActCommonLicSpcDelete(void *spec) { (void)spec; }
uint32_t flxActCommonLicSpcPopulateFromTS(void *spec) { (void)spec; return 0; }
uint32_t flxActCommonLicSpcPopulateAllFromTS(void *spec) { (void)spec; return 0; }
uint32_t flxActCommonLicSpcGetNumberProducts(void *spec) { (void)spec; return 0; }
void *flxActCommonLicSpcGet(void *spec, int32_t index) { (void)spec; (void)index; return NULL; }
uint32_t flxActCommonLicSpcAddASRs(void *spec, const char *path) { (void)spec; (void)path; return 0; }
int32_t flxActCommonResetTrialASRs(void *spec, const char *path) { (void)spec; (void)path; return 0; }
const char *flxActCommonProdLicSpcEntitlementIdGet(void *p) { (void)p; return NULL; }
const char *flxActCommonProdLicSpcExpDateGet(void *p) { (void)p; return NULL; }
const char *flxActCommonProdLicSpcFeatureLineGet(void *p) { (void)p; return NULL; }
const char *flxActCommonProdLicSpcFulfillmentIdGet(void *p) { (void)p; return NULL; }
const char *flxActCommonProdLicSpcProductIdGet(void *p) { (void)p; return NULL; }
const char *flxActCommonProdLicSpcSuiteIdGet(void *p) { (void)p; return NULL; }
uint32_t flxActCommonProdLicSpcFulfillmentTypeGet(void *p) { (void)p; return 7; }
uint32_t flxActCommonProdLicSpcIsDisabled(void *p) { (void)p; return 1; }
uint32_t flxActCommonProdLicSpcTrustFlagsGet(void *p) { (void)p; return 0; }

/* activation */
uint32_t flxActAppActivationCreate(void *handle, void **activation) { (void)handle; if (activation) *activation = NULL; return 0; }
void flxActAppActivationDelete(void *a) { (void)a; }
uint32_t flxActAppActivationDurationGet(void *a) { (void)a; return 0; }
void flxActAppActivationDurationSet(void *a, uint64_t d) { (void)a; (void)d; }
const char *flxActAppActivationEntitlementIdGet(void *a) { (void)a; return NULL; }
void flxActAppActivationEntitlementIdSet(void *a, const char *id) { (void)a; (void)id; }
const char *flxActAppActivationExpDateGet(void *a) { (void)a; return NULL; }
void flxActAppActivationExpDateSet(void *a, const char *d) { (void)a; (void)d; }
const char *flxActAppActivationProductIdGet(void *a) { (void)a; return NULL; }
void flxActAppActivationProductIdSet(void *a, const char *id) { (void)a; (void)id; }
const char *flxActAppActivationVendorDataGet(void *a, const char *key) { (void)a; (void)key; return NULL; }
void flxActAppActivationVendorDataSet(void *a, const char *key, const char *value) { (void)a; (void)key; (void)value; }
uint32_t flxActAppActivationReqCreate(void *a, void **xml) { (void)a; if (xml) *xml = NULL; return 0; }
uint32_t flxActAppActivationRespProcess(void *a, const char *xml, uint32_t *isConfig) { (void)a; (void)xml; if (isConfig) *isConfig = 0; return 0; }
uint32_t flxActAppActivationSend(void *a, flx_error *error) { (void)a; set_error(error, MAJOR_NOT_INITIALIZED, 0); return 0; }
uint32_t flxActAppActivationShortCodeCancel(void *a, const char *file) { (void)a; (void)file; return 0; }
uint32_t flxActAppActivationShortCodeGenerate(void *a, const char *file, void **code) { (void)a; (void)file; if (code) *code = NULL; return 0; }
uint32_t flxActAppActivationShortCodePending(void *a, const char *file, void **code) { (void)a; (void)file; if (code) *code = NULL; return 0; }

/* return of a licence */
uint32_t flxActAppReturnCreate(void *handle, void **ret) { (void)handle; if (ret) *ret = NULL; return 0; }
void flxActAppReturnDelete(void *r) { (void)r; }
uint32_t flxActAppReturnReqCreate(void *r, void **xml) { (void)r; if (xml) *xml = NULL; return 0; }
uint32_t flxActAppReturnRespProcess(void *r, const char *xml, uint32_t *isConfig) { (void)r; (void)xml; if (isConfig) *isConfig = 0; return 0; }
uint32_t flxActAppReturnSend(void *r, flx_error *error) { (void)r; set_error(error, MAJOR_NOT_INITIALIZED, 0); return 0; }
uint32_t flxActAppReturnShortCodeCancel(void *r, const char *file) { (void)r; (void)file; return 0; }
uint32_t flxActAppReturnShortCodeGenerate(void *r, const char *file, void **code) { (void)r; (void)file; if (code) *code = NULL; return 0; }
uint32_t flxActAppReturnShortCodePending(void *r, const char *file, void **code) { (void)r; (void)file; if (code) *code = NULL; return 0; }
void flxActAppReturnFRIdSet(void *r, const char *id) { (void)r; (void)id; }
void flxActAppReturnProdLicSpcSet(void *r, void *spec) { (void)r; (void)spec; }
void flxActAppReturnVendorDataSet(void *r, const char *key, const char *value) { (void)r; (void)key; (void)value; }

/* feature checkout */
int32_t FNP_checkout(const char *feature, const char *version, int32_t count, const char *path)
{ (void)feature; (void)version; (void)count; (void)path; return CHECKOUT_NO_LICENSE; }
void FNP_checkin(const char *feature) { (void)feature; }
