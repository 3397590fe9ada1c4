namespace calvalor.SDK.FileSystem.Helper {
}
